/*
 * Holds the property, message text and error code that every Excel validation message subclass
 * passes up through its constructor.
 */
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Validation.Messages
{
    internal class ExcelValidationMessageBase : IExcelValidationMessage
    {
        public ExcelValidationMessageBase(string property, string message, string errorCode)
        {
            this.Property = Guard.IsNotNullOrWhiteSpace(property, nameof(property));
            this.Message = Guard.IsNotNullOrWhiteSpace(message, nameof(message));
            // Property and message go through Guard. A null, empty or whitespace errorCode is
            // replaced with ERR_UNKNOWN instead of being rejected.
            this.ErrorCode = string.IsNullOrWhiteSpace(errorCode) ? "ERR_UNKNOWN" : errorCode;
        }

        /// <inheritdoc />
        public string Message { get; }

        /// <inheritdoc />
        public string ErrorCode { get; }

        /// <inheritdoc />
        public string Property { get; }
    }
}
