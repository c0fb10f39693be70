/*
 * Orders module objects by the type sequence from the configurator's dependency tree, so objects
 * of types dequeued earlier come first.
 */
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.Infrastructure.Extensions;

namespace GARVEREN.DataAccess.Implementation.Services.Sorting
{
    internal sealed class ExcelSortService : IExcelSortService
    {
        private readonly IExcelObjectConfigurator objectConfigurator;

        public ExcelSortService(IExcelObjectConfigurator configurator)
        {
            objectConfigurator = Guard.IsNotNull(configurator, nameof(configurator));
        }

        /// <summary>
        /// Each dequeued type appends the objects OfType returns for it. Objects matched by no type
        /// in the queue are left out, and the loop empties the queue it receives.
        /// </summary>
        public IList<IExcelModuleObject> SortByDependencies(IList<IExcelModuleObject> objects)
        {
            Guard.IsNotNull(objects, nameof(objects));

            var sortedObjects = new List<IExcelModuleObject>();
            var typeTree = objectConfigurator.GetTypeDependencyTree();

            while (typeTree.Count > 0)
            {
                var type = typeTree.Dequeue();
                var common = objects.OfType(type).ToList();

                sortedObjects.AddRange(common);
            }

            return sortedObjects;
        }
    }
}
