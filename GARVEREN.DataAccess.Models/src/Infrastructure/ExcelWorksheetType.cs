/*
 * Three worksheet layouts; Default is 0, so an unset value reads Default.
 */
namespace GARVEREN.DataAccess.Models.Infrastructure
{
   public enum ExcelWorksheetType
    {
       Default,
       Information,
       MultipleTables
    }
}
