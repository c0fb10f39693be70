/*
 * Removes every object of a type when the type's configured minimum GARVEREN version is higher
 * than the target version. ShouldExecuteCondition is not overridden, so the base condition lets
 * this step run for any type and version. The object configurator supplies the per-type minimum
 * version and the worksheet name used in the warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Events;

namespace GARVEREN.DataAccess.Implementation.Manipulation.ModelManipulations
{
    /// <inheritdoc />
    internal sealed class RemoveObjectsDueVersioningFromModelManipulations : BaseModelManipulation
    {
        private readonly IEventService eventService;

        private readonly IExcelObjectConfigurator objectConfigurator;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveObjectsDueVersioningFromModelManipulations" /> class.
        /// </summary>
        /// <param name="eventService">       The event service.</param>
        /// <param name="objectConfigurator"> The object configurator.</param>
        public RemoveObjectsDueVersioningFromModelManipulations(IEventService eventService, IExcelObjectConfigurator objectConfigurator)
        {
            this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
            this.objectConfigurator = Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));
        }

        /// <inheritdoc />
        protected override IReadOnlyList<IExcelModuleObject> ManipulateModelObjects(Type objectType, IReadOnlyList<IExcelModuleObject> objects,
                                                                                    Dictionary<Type, HashSet<string>> unsupportedObjects, Version targetVersion)
        {
            IExcelObjectConfiguration config = objectConfigurator.GetConfiguration(objectType);
            // Example: minimum 2.2.0 with target 2.1.0 removes all objects, while a target of
            // 2.2.0 or later keeps them, since equal versions pass.
            if (config.MinimumVersion > targetVersion)
            {
                eventService.Publish(LogEvent.Warn($"Removing objects of type '{config.Worksheet}' because they are not supported in GARVEREN '{targetVersion}'"));

                // All names are recorded under objectType, letting other manipulations sharing the
                // dictionary treat references to them as removed.
                AddToUnsupportedObjects(unsupportedObjects, objectType, objects.ToArray());
                return new List<IExcelModuleObject>();
            }

            // The input list itself is returned, not a copy.
            return objects;
        }
    }
}
