/*
 * Checks that every cross-reference between imported worksheet objects names an object that still
 * exists, after a wrapped validator has cleaned the model. All objects are indexed by runtime type
 * and then by name, and each distinct type is checked in turn against that shared index. An object
 * with a reference that cannot be resolved gets an error and is removed from the index. That
 * removal can then fail objects of types checked later that point at it. The result is a new model
 * holding the objects left in the index and every error collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.Infrastructure;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Validation.Messages;


namespace GARVEREN.DataAccess.Validation.Custom
{
    sealed class ExcelModelReferencesValidator : IExcelModelValidator
    {
        /// <summary>
        /// Runs before any reference check, and its errors are carried over into the result.
        /// </summary>
        private readonly IExcelModelValidator modelValidator;
        private readonly GARVEREN.DataAccess.Contracts.IExcelObjectConfigurator objectConfigurator;

        public ExcelModelReferencesValidator(IExcelModelValidator modelValidator, GARVEREN.DataAccess.Contracts.IExcelObjectConfigurator objectConfigurator)
        {
            this.modelValidator = Guard.IsNotNull(modelValidator, "modelValidator");
            this.objectConfigurator = Guard.IsNotNull(objectConfigurator, "objectConfigurator");
        }

        public GARVEREN.DataAccess.Models.ExcelModel Validate(GARVEREN.DataAccess.Models.ExcelModel model)
        {
            // first, let's clean the model
            model = this.modelValidator.Validate(model);
            
            // Earlier validation errors are copied so that reference errors are appended to them
            // rather than replacing them.
            var validObjects = new List<GARVEREN.DataAccess.Models.ExcelValidationResult>(model.ValidationErrors);
            // Types are processed in the order they first appear in the object list, and each type
            // is processed once.
            var validationStack = new Queue<Type>(model.Objects.Select(obj => obj.GetType()).Distinct());
            // ToDictionary throws on a repeated key, so names must already be unique within each
            // type. Objects implementing IExcelObject are keyed by Name and the rest by
            // ObjectName, and the same choice is repeated when an object is removed.
            var dictionaryByTypeAndName = model.Objects.GroupBy(obj => obj.GetType())
                                                       .ToDictionary(group => group.Key, 
                                                                     group => group.ToDictionary(obj => obj is IExcelObject ? ((IExcelObject)obj).Name : obj.ObjectName, 
                                                                                                 obj => obj));
            // Failed objects are removed from the shared index as each type is processed, so a
            // removal affects only the lookups of types dequeued after it.
            while (validationStack.Count > 0)
            { 
                var objectType = validationStack.Dequeue();
                validObjects.AddRange(this.ValidateType(objectType, model, dictionaryByTypeAndName));
            }

            // The output is rebuilt from the index rather than from model.Objects, so objects
            // removed for broken references are left out.
            return new ExcelModel(dictionaryByTypeAndName.SelectMany(entry => entry.Value.Select(dictionary => dictionary.Value)).ToArray(), 
                                  validObjects, 
                                  model.SystemOfUnits);
        }

        /// <summary>
        /// Returns the errors for objects of exactly this runtime type, or an empty list when its
        /// configuration declares no reference properties.
        /// </summary>
        private IReadOnlyList<ExcelValidationResult> ValidateType(Type type, ExcelModel model, Dictionary<Type, Dictionary<string, IExcelModuleObject>> dictionaryByTypeAndName)
        {
            // Only objects of exactly this type are matched, so each object is checked once.
            var subset = model.Objects.Where(obj => obj.GetType() == type).ToArray();
            var configurations = this.objectConfigurator.GetConfiguration(type);
            // Only properties whose configuration names a target type through RefersTo take part
            // in reference checks.
            var propertiesWithReferences = configurations.Properties.Where(property => property.RefersTo != null).ToArray();

            if (propertiesWithReferences.Any()) 
                return this.ValidateObjectsOfType(configurations, subset, dictionaryByTypeAndName, propertiesWithReferences);

            return new List<ExcelValidationResult>(); 
        }

        private IReadOnlyList<ExcelValidationResult> ValidateObjectsOfType(IExcelObjectConfiguration config, 
                                                                          IEnumerable<IExcelModuleObject> subset, 
                                                                          Dictionary<Type, Dictionary<string, IExcelModuleObject>> objects,
                                                                          IEnumerable<IExcelObjectPropertyConfiguration> properties)
        {
            var validationResults = new List<ExcelValidationResult>();
            foreach (var obj in subset)
            {
                // Messages are gathered per object, so one object with several bad references
                // produces a single result listing them all.
                var validationMessages = new List<IExcelValidationMessage>();
                foreach (var property in properties) 
                    ValidateProperty(property, obj, objects, validationMessages);


                if (validationMessages.Any())
                {
                    var name = obj is IExcelObject ? ((IExcelObject)obj).Name : obj.ObjectName;

                    validationResults.Add(new ExcelValidationResult(obj, validationMessages));
                    // Removing the object makes it unresolvable for types validated afterwards.
                    objects[obj.GetType()].Remove(name);
                }
            }

            return validationResults;
        }

        private void ValidateProperty(IExcelObjectPropertyConfiguration property, 
                                       IExcelModuleObject obj, 
                                       Dictionary<Type, Dictionary<string, IExcelModuleObject>> objects, 
                                       List<IExcelValidationMessage> validationResults)
        { 
            var isArray = property.PropertyType.IsArray;
            var propertyValue = property.GetPropertyValue(obj);

            // A null value, or a blank scalar value, means there is no reference to check. Array
            // values are never treated as blank here.
            if (propertyValue == null || (!isArray && string.IsNullOrWhiteSpace(propertyValue.ToString())))
                return;

            // In Single mode the whole string value is looked up as one name, even if it contains
            // the separator.
            if (property.ReferenceMode == GARVEREN.DataAccess.Models.Attributes.ReferencesMode.Single)
                ValidateReference(property, propertyValue, propertyValue.ToString(), isArray, objects, validationResults);

            else // multiple references
                ValidateMultipleReference(isArray, propertyValue, property, objects, validationResults);
        }

        private void ValidateMultipleReference(bool isArray, 
                                                object propertyValue,
                                                IExcelObjectPropertyConfiguration property, 
                                                Dictionary<Type, Dictionary<string, IExcelModuleObject>> objects,
                                                List<IExcelValidationMessage> validationResults)
        { 
            string[] references;
            if (!isArray)
                references = propertyValue.ToString().Split(property.ReferencesSeparator).Select(part => part.Trim()).ToArray();

            else
                references = (string[])propertyValue;

            for (int i = 0; i < references.Length; i++)
            {
                var reference = references[i];

                // Empty entries are skipped, so "A;;B" reports nothing for the empty middle part.
                if (string.IsNullOrWhiteSpace(reference))
                    continue;

                // Only array elements can still contain the separator here, because scalar values
                // were already split. Each part is then reported in array form, with the element's
                // index and the whole element text.
                if (reference.Contains(property.ReferencesSeparator))
                {
                    var parts = reference.Split(property.ReferencesSeparator);

                    foreach (var part in parts)
                        ValidateReference(property, propertyValue, part.Trim(), true, objects, validationResults, index: i, name: reference);
                }
                else
                    ValidateReference(property, propertyValue, reference, isArray, objects, validationResults, index: i, name: reference); 
            }
        }

        private void ValidateReference(IExcelObjectPropertyConfiguration property, 
                                        object propertyValue, 
                                        string referenceName, 
                                        bool isArray,
                                        Dictionary<Type, Dictionary<string, IExcelModuleObject>> objects,
                                        List<IExcelValidationMessage> validationResults,
                                        int? index = null, 
                                        string name = null)
        { 
            // A reference fails when the target type has no objects in the index at all, or when
            // no object of that type has the given name.
            if (!objects.ContainsKey(property.RefersTo) || !objects[property.RefersTo].ContainsKey(referenceName))
            { 
                if (isArray)
                {
                    // The header's {index} placeholder becomes the 1-based element position, so
                    // index 0 gives "1". When index is null, Replace receives null and the
                    // placeholder is removed.
                    var header = property.GetHeader().Replace("{index}", (index + 1)?.ToString());
                    validationResults.Add(new ExcelReferenceErrorMessage(header, name, this.GetTargetTypeWorksheet(property.RefersTo), referenceName));
                }
                else
                    validationResults.Add(new ExcelReferenceErrorMessage(property.GetHeader(), propertyValue, this.GetTargetTypeWorksheet(property.RefersTo), name)); 
            } 
        }

        private string GetTargetTypeWorksheet(Type targetType)
        {
            // The worksheet comes from the referenced type's configuration, so the error points to
            // the sheet where the missing object should be.
            return this.objectConfigurator.GetConfiguration(targetType).Worksheet;
        }
    }
}
