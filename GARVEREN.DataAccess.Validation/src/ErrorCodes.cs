/*
 * Collects the string constants that serve as error codes on Excel validation results. The first
 * group uses each constant's own name as its value. The ERR_ group carries short prefixed codes.
 * The nested FluentValidation class repeats the names of that library's built-in validators, which
 * the library also uses as its default error codes.
 */
namespace GARVEREN.DataAccess.Validation
{
    internal static class ErrorCodes
    {
        /// <summary>
        /// The value is the constant's name, so the code text and the member name can be matched
        /// without a lookup table.
        /// </summary>
        public const string EnumIsDefinedValidator = "EnumIsDefinedValidator";

        public const string EnumIsAllowedValidator = "EnumIsAllowedValidator";

        public const string RequiredWhenGenericValidator = "RequiredWhenGenericValidator";

        public const string ColorFormatValidator = "ColorFormatValidator";

        public const string CurveShapesValidator = "CurveShapesValidator";

        public const string MemberThicknessValidator = "MemberThicknessValidator";

        public const string IsInRangeValidator = "IsInRangeValidator";

        public const string HasDifferentPositionThanValidator = "HasDifferentPositionThanValidator";

        public const string HasCoordinateNodesValidator = "HasCoordinateNodesValidator";

        public const string InvalidColumnHeaderValidator = "InvalidColumnHeaderValidator";

        public const string MissingColumnValidator = "MissingColumnValidator";

        public const string InvalidWorksheetNameValidator = "InvalidWorksheetNameValidator";

        public const string CannotHaveValueWhenValidator = "CannotHaveValueWhenValidator";

        public const string IncorrectVariableColumnCountValidator = "IncorrectVariableColumnCountValidator";

        public const string IncorrectVariableColumnIndexValidator = "IncorrectVariableColumnIndexValidator";

        /// <summary>
        /// Despite the Message suffix, these two hold codes in the same name-as-value form as the
        /// validator entries above.
        /// </summary>
        public const string IncorrectColumnHeaderMessage = "IncorrectColumnHeaderMessage";

        public const string InvalidFormatErrorMessage = "InvalidFormatErrorMessage";

        // SAFE specific error codes
        public const string Unknown = "ERR_UNKNOWN";

        public const string RequiredErrorCode = "ERR_REQUIRED";

        public const string ValueNotAllowedErrorCode = "ERR_VALUE_NOT_ALLOWED";

        public const string UnsupportedVersion = "ERR_VERSION";

        public const string InvalidReferenceErrorCode = "ERR_INVALID_REF";

        public const string UniqueValueErrorCode = "ERR_UNIQUE_VALUE";

        /// <summary>
        /// These need no custom setup to appear: FluentValidation puts them on failures from
        /// NotNull, Null, NotEmpty, GreaterThanOrEqualTo, IsInEnum and Must rules, so those results
        /// can be compared against these constants.
        /// </summary>
        public static class FluentValidation
        {
            public const string NotNullValidator = "NotNullValidator";

            public const string NullValidator = "NullValidator";

            public const string NotEmptyValidator = "NotEmptyValidator";

            public const string GreaterThanOrEqualValidator = "GreaterThanOrEqualValidator";

            public const string EnumValidator = "EnumValidator";

            public const string PredicateValidator = "PredicateValidator";
        }
    }
}
