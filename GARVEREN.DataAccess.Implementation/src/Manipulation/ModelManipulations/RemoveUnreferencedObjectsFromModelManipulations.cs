/*
 * Removes objects whose reference properties cannot be kept for the target GARVEREN version. A
 * property fails either because it is newer than that version and holds a value, or because it
 * names an object already listed as unsupported. Only properties with a RefersTo type are
 * examined. Each removed object is logged and added to the shared unsupported-objects dictionary
 * under its own type, so a later call for a type referring to this one also drops objects pointing
 * at it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Events;

namespace GARVEREN.DataAccess.Implementation.Manipulation.ModelManipulations
{
    /// <inheritdoc />
    internal sealed class RemoveUnreferencedObjectsFromModelManipulations : BaseModelManipulation
    {
        private readonly IEventService eventService;

        private readonly IExcelObjectConfigurator configurator;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveUnreferencedObjectsFromModelManipulations" /> class.
        /// </summary>
        /// <param name="eventService"> The event service.</param>
        /// <param name="configurator"> The configurator.</param>
        public RemoveUnreferencedObjectsFromModelManipulations(IEventService eventService, IExcelObjectConfigurator configurator)
        {
            this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
            this.configurator = Guard.IsNotNull(configurator, nameof(configurator));
        }

        /// <inheritdoc />
        public override ExcelModelManipulationOrder Order => ExcelModelManipulationOrder.RemoveUnreferencedObjectsFromModel;

        /// <inheritdoc />
        protected override IReadOnlyList<IExcelModuleObject> ManipulateModelObjects(Type objectType, IReadOnlyList<IExcelModuleObject> objects,
                                                                                    Dictionary<Type, HashSet<string>> unsupportedObjects, Version targetVersion)
        {
            IExcelObjectConfiguration config = configurator.GetConfiguration(objectType);

            return CheckProperties(objectType, objects, unsupportedObjects, config, targetVersion);
        }

        private IReadOnlyList<IExcelModuleObject> CheckProperties(Type objectType, IReadOnlyList<IExcelModuleObject> objects,
                                                                  Dictionary<Type, HashSet<string>> unsupportedObjects, IExcelObjectConfiguration config, Version targetGarverenVersion)
        {
            // Selects only the reference properties that can fail a check: those added after the
            // target version, or those whose referenced type already has removed entries.
            // Properties without RefersTo are never examined.
            var excelObjectPropertyConfigurations = config
                                                    .Properties
                                                    .Where(property => property.RefersTo != null && (property.MinimumVersion > targetGarverenVersion || unsupportedObjects.ContainsKey(property.RefersTo))).ToArray();

            // With no such property, or no objects, every object is kept and a new list copy is
            // returned.
            if (excelObjectPropertyConfigurations.Any() && objects.Any())
            {
                var toKeep = new List<IExcelModuleObject>();
                foreach (IExcelModuleObject current in objects)
                {
                    // An object is kept only if every selected property passes both checks; one
                    // failing property removes it.
                    if (excelObjectPropertyConfigurations.All(property =>
                                                                  IsAllowedInTargetVersion(property, current, targetGarverenVersion) && IsNotReferencingRemovedObject(property, current, unsupportedObjects)))
                    {
                        toKeep.Add(current);
                        continue;
                    }

                    //log the removal
                    eventService.Publish(LogEvent.Warn($"Removing object of type '{config.Worksheet}' with name '{current.ObjectName}' because it is not supported in GARVEREN '{targetGarverenVersion}'"));

                    //add the current object to the unsupported objects dictionary
                    AddToUnsupportedObjects(unsupportedObjects, objectType, current);
                }

                return toKeep;
            }

            return objects.ToList();
        }

        private bool IsAllowedInTargetVersion(IExcelObjectPropertyConfiguration config, IExcelModuleObject instance, Version targetVersion)
        {
            // A target at or above the property's minimum version allows any value, e.g. minimum
            // 2.1.0 with target 2.1.0 returns true here.
            if (targetVersion >= config.MinimumVersion)
            {
                return true;
            }

            // because of the min version  we know that the property is not allowed to have a value
            if (config.ReferenceMode == ReferencesMode.Single)
            {
                // The as-cast yields null for a non-string value, which then counts as empty.
                string value = config.GetPropertyValue(instance) as string;
                return string.IsNullOrWhiteSpace(value);
            }

            // For multi-reference properties a null or empty array is allowed, while a single
            // entry such as 'LC1' makes the object unsupported in an older target.
            string[] values = config.GetPropertyValue(instance) as string[];
            return values == null || values.Length == 0;
        }

        private bool IsNotReferencingRemovedObject(IExcelObjectPropertyConfiguration config, IExcelModuleObject instance, Dictionary<Type, HashSet<string>> removedObjects)
        {
            // No removed entries for the referenced type means no name can match.
            if (!removedObjects.ContainsKey(config.RefersTo))
            {
                return true;
            }

            if (config.ReferenceMode == ReferencesMode.Single)
            {
                var name = config.GetPropertyValue(instance) as string;
                // A null name passes; any other name fails only if it is in the removed set for
                // that type.
                return name == null || !removedObjects[config.RefersTo].Contains(name);
            }

            var values = config.GetPropertyValue(instance) as string[];

            // One removed name in the array is enough to fail, e.g. ['A','B'] with 'B' removed
            // returns false.
            return values == null || values.Length == 0 || !values.Any(name => removedObjects[config.RefersTo].Contains(name));
        }
    }
}
