/*
 * Runs a model's objects through an ordered chain of version-specific manipulations for a target
 * GARVEREN version. Objects are grouped by runtime type. Each group passes in turn through every
 * manipulation whose ShouldExecute accepts that type and version, and each one receives the
 * previous one's output. A dictionary shared across all groups collects removed objects, and one
 * warning event summarises them at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Implementation.Manipulation.ModelManipulations;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Events;

namespace GARVEREN.DataAccess.Implementation.Manipulation
{
    internal sealed class ExcelModelManipulator : IExcelModelManipulator
    {
        private readonly IEnumerable<IExcelModelManipulation> manipulators;
        private readonly IEventService eventService;

        public ExcelModelManipulator(IEnumerable<IExcelModelManipulation> manipulators, IEventService eventService)
        {
            // Sorting once here fixes the execution order for every call; OrderBy is stable, so
            // manipulations with equal Order keep their injected order.
            this.manipulators = Guard
                .IsNotNull(manipulators, nameof(manipulators))
                .OrderBy(manipulation => manipulation.Order)
                .ToArray();
            this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
        }

        public IList<IExcelModuleObject> PerformModelManipulations(IList<IExcelModuleObject> objectsFromModel, Version targetGarverenVersion)
        {
            var result = new List<IExcelModuleObject>();

            // GroupBy keeps the order in which each type first appears, so the result is regrouped
            // by type rather than kept in input order.
            var grouping = objectsFromModel.GroupBy(instance => instance.GetType()).ToArray();
            var removedItemCount = new Dictionary<Type, HashSet<string>>();
            foreach (var grouped in grouping)
            {
                var applicableManipulators = this.manipulators
                    .Where(manipulator => manipulator.ShouldExecute(grouped.Key, targetGarverenVersion))
                    .ToArray();
                IReadOnlyList<IExcelModuleObject> outputList = grouped.ToList();
                foreach (var manipulator in applicableManipulators)
                    outputList = manipulator.Execute(grouped.Key, outputList, removedItemCount, targetGarverenVersion);

                result.AddRange(outputList);
            }

            // The total sums distinct names per type, so a name recorded twice for one type counts
            // once.
            if (removedItemCount.Any())
                this.eventService.Publish(
                    LogEvent.Warn(
                        $"In total, {removedItemCount.Sum(type => type.Value.Count)} objects have been removed from the model because they were not supported in GARVEREN '{targetGarverenVersion}'"));

            return result;
        }
    }
}
