/*
 * Orders module objects according to their dependencies and returns the ordered list.
 */
using System.Collections.Generic;
using GARVEREN.DataAccess.Models.Interfaces;

namespace GARVEREN.DataAccess.Implementation.Services.Sorting
{
    internal interface IExcelSortService
    {
        IList<IExcelModuleObject> SortByDependencies(IList<IExcelModuleObject> objects);
    }
}
