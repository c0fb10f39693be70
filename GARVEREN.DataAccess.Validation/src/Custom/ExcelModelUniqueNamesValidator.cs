/*
 * Removes objects whose names repeat within their own runtime type and reports each repeat as an
 * error. Types that do not implement IExcelHasUniqueName pass through unchanged. Within a name
 * group the object on the earliest row is kept, and every later row gets an error citing that row.
 * A new model is built from the kept objects, the earlier errors and the new duplicate errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Validation.Messages;

namespace GARVEREN.DataAccess.Validation.Custom
{
    sealed class ExcelModelUniqueNamesValidator : IExcelModelValidator
    {
        public ExcelModel Validate(ExcelModel model)
        {
            var validObjects = new List<IExcelModuleObject>();
            var errors = new List<ExcelValidationResult>(model.ValidationErrors);
            this.ValidateTypes(model, validObjects, errors);

            // Objects come out grouped by type, and within a type the singly-named objects come
            // before the kept originals of duplicate groups.
            return new ExcelModel(validObjects, errors, model.SystemOfUnits);
        }

        private void ValidateTypes(ExcelModel model, List<IExcelModuleObject> validObjects, List<ExcelValidationResult> errors)
        {
            var types = model.Objects.Select(obj => obj.GetType()).Distinct();
            foreach (var type in types)
            {
                // Only objects of exactly this type are matched, so each object is handled once.
                var objectsOfType = model.Objects.Where(obj => obj.GetType() == type).ToArray();

                // The check uses the runtime type, so any class implementing IExcelHasUniqueName
                // is checked, whatever else it derives from.
                if (typeof(IExcelHasUniqueName).IsAssignableFrom(type))
                    this.ValidateType(objectsOfType.Select(obj => (obj as IExcelHasUniqueName)).ToArray(), validObjects, errors);
                else
                    validObjects.AddRange(objectsOfType);
            }
        }

        private void ValidateType(IExcelHasUniqueName[] objectsOfType, List<IExcelModuleObject> validObjects, List<ExcelValidationResult> errors)
        {
            // Names are grouped with the default string comparer, so "Pump" and "pump" count as
            // different names.
            var duplicatedNameGroups = objectsOfType.GroupBy(obj => obj.Name).ToArray();

            var validObjs = duplicatedNameGroups.Where(group => group.Count() == 1)
                                                .Select(group => group.First())
                                                .ToArray();

            validObjects.AddRange(validObjs);

            var duplicateNames = duplicatedNameGroups.Where(group => group.Count() > 1).ToList();

            this.ValidateDuplicates(duplicateNames, validObjects, errors);
        }

        private void ValidateDuplicates(List<IGrouping<string, IExcelHasUniqueName>> objectsWithDuplicateNames, List<IExcelModuleObject> validObjects, List<ExcelValidationResult> errors)
        {
            foreach (var group in objectsWithDuplicateNames)
            {
                // For example, rows 3, 7 and 9 named "P1" keep row 3 and produce errors for rows 7
                // and 9, both citing row 3. On equal row numbers the stable sort keeps the object
                // that appeared first.
                var items = group.OrderBy(obj => obj.RowNumber).ToArray();

                var original = items.First();
                var duplicates = items.Skip(1).ToArray();
                foreach (var duplicate in duplicates) 
                    errors.Add(new ExcelValidationResult(duplicate, new[] { new UniqueValueErrorMessage("Name", duplicate.Name, original.RowNumber) }));
                
                validObjects.Add(original); // the original is the one with the earlier position in the worksheet
            }
        }
    }
}
