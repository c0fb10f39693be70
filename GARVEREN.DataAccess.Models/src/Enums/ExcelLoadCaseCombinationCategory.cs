/*
 * Limit-state categories for a combination, numbered 0 to 4, with NotDefined last.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelLoadCaseCombinationCategory
    {
        UltimateLimitState,
        ServiceabilityLimitState,
        AccidentalLimitState,
        AccordingNationalStandard,
        NotDefined
    }
}
