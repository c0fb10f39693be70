/*
 * Validates a structural load case read from Excel: it requires a load group, requires defined
 * enum values for action and load type, and checks duration against its enum.
 */
namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads {
	using global::FluentValidation;
	using GARVEREN.DataAccess.Models.Enums;
	using GARVEREN.DataAccess.Models.Loads;

	internal sealed class ExcelStructuralLoadCaseValidator : ExcelBaseValidator<ExcelStructuralLoadCase> {
		public ExcelStructuralLoadCaseValidator() {
			this.RuleFor(instance => instance.LoadGroup)
				.NotEmpty();

			this.RuleFor(instance => instance.ActionType)
				.IsInEnum()
				.NotNull();

			this.RuleFor(instance => instance.LoadType)
				.IsInEnum()
				.NotNull();

			// The predicate and callback passed here pair a Permanent action type with clearing
			// Duration to null.
			this.RuleFor(instance => instance.Duration)
				.IsInEnum()
				.PerformsActionWhen(instance => instance.ActionType == ExcelActionType.Permanent,
					instance => { instance.Duration = null; });
		}
	}
}
