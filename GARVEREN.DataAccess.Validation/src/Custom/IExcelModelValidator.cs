/*
 * Declares a validator that takes an ExcelModel and returns an ExcelModel.
 */
namespace GARVEREN.DataAccess.Validation.Custom
{
    using GARVEREN.DataAccess.Models;

    internal interface IExcelModelValidator
    {
        ExcelModel Validate(ExcelModel model);
    }
}
