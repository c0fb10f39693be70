/*
 * Hands out the worksheet writer that matches a given worksheet type.
 */
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Writers
{
    internal interface IExcelWorksheetWriterRepository
    {
        IExcelWorksheetWriter Get(ExcelWorksheetType type);
    }
}
