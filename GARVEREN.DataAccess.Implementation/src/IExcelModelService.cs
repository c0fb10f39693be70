/*
 * Merges two ExcelModel instances into one returned model.
 */
using GARVEREN.DataAccess.Models;

namespace GARVEREN.DataAccess.Implementation
{
    internal interface IExcelModelService
    {
        ExcelModel Merge(ExcelModel model1, ExcelModel model2);
    }
}
