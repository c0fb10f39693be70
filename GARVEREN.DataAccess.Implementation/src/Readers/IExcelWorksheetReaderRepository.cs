/*
 * Hands out the worksheet reader that matches a given worksheet type.
 */
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Readers
{
    internal interface IExcelWorksheetReaderRepository
    {
        IExcelWorksheetReader Get(ExcelWorksheetType type);
    }
}
