/*
 * Read-only message text with an error code and the name of the related property.
 */
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IExcelValidationMessage
    {
        string Message { get; }

        string ErrorCode { get; }

        string Property { get; }
    }
}
