/*
 * Drops non-linear structural load combinations from the object list when the target GARVEREN
 * version is 2.1.0 or earlier. ShouldExecuteCondition limits the step to the
 * ExcelStructuralLoadCombination type at those versions. The base Execute runs its null checks and
 * then GuardExecute before ManipulateModelObjects. Each removed combination is logged and recorded
 * by name in the shared unsupported-objects dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Events;

namespace GARVEREN.DataAccess.Implementation.Manipulation.ModelManipulations
{
    /// <inheritdoc />
    internal sealed class RemoveLoadCombinationsfromModelManipulations : BaseModelManipulation
    {
        private readonly IEventService eventService;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveLoadCombinationsfromModelManipulations" /> class.
        /// </summary>
        /// <param name="eventService"> The event service.</param>
        public RemoveLoadCombinationsfromModelManipulations(IEventService eventService)
        {
            this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
        }

        /// <inheritdoc />
        protected override Func<Type, Version, bool> ShouldExecuteCondition =>
            (type, version) => type == typeof(ExcelStructuralLoadCombination) && version <= new Version(2, 1, 0);

        /// <summary>
        /// Runs from the base Execute after its null checks, so ManipulateModelObjects is only
        /// reached when objectType is ExcelStructuralLoadCombination or a type assignable to it.
        /// </summary>
        protected override void GuardExecute(Type objectType, IReadOnlyList<IExcelModuleObject> objects, Dictionary<Type, HashSet<string>> unsupportedObjects, Version targetVersion)
        {
            Guard.IsAssignableTo<ExcelStructuralLoadCombination>(objectType, nameof(objectType));
        }


        /// <inheritdoc />
        protected override IReadOnlyList<IExcelModuleObject> ManipulateModelObjects(Type objectType, IReadOnlyList<IExcelModuleObject> objects,
                                                                                    Dictionary<Type, HashSet<string>> unsupportedObjects, Version targetVersion)
        {
            var toKeep = new List<IExcelModuleObject>();
            // OfType keeps only load combinations, so any object of another type in the list is
            // not carried into the returned list.
            foreach (var excelModuleObject in objects.OfType<ExcelStructuralLoadCombination>().ToArray())
            {
                //design situation combinations are not supported up to and including GARVEREN 2.1.0
                if (excelModuleObject.Type == ExcelLoadCaseCombinationType.NonLinear && targetVersion <= new Version(2, 1, 0))
                {
                    eventService.Publish(LogEvent.Warn($"Removing object of type 'StructuralLoadCombination' with name '{excelModuleObject.Name}' because it is not supported in GARVEREN '{targetVersion}'"));

                    // Records the name under objectType in the caller's dictionary, where other
                    // manipulations reading the same dictionary can see it.
                    AddToUnsupportedObjects(unsupportedObjects, objectType, excelModuleObject);

                    continue;
                }

                toKeep.Add(excelModuleObject);
            }

            // Combinations of other types keep their input order; for a 2.2.0 target nothing is
            // removed here.
            return toKeep;
        }
    }
}
