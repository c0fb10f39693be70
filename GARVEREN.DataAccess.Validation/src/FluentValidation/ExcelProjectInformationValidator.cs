/*
 * Checks an ExcelProjectInformation, registering one rule each for Id, Name, Created and
 * LastUpdate. Each rule carries an action that writes a fallback: a fresh Guid, a fixed project
 * name, or the current UTC time. It needs no dependencies and has no version-dependent pre-step.
 */
namespace GARVEREN.DataAccess.Validation.FluentValidation
{
    using System;
    using GARVEREN.DataAccess.Models;

    internal sealed class ExcelProjectInformationValidator : global::FluentValidation.AbstractValidator<ExcelProjectInformation>
    {
        public ExcelProjectInformationValidator()
        {
            this.RuleFor(instance => instance.Id)
                .HasDefaultValue(instance =>
                {
                    instance.Id = Guid.NewGuid();
                });

            this.RuleFor(instance => instance.Name)
                .HasDefaultValue(instance =>
                {
                    instance.Name = "Structural Analysis Project";
                });

            // Created and LastUpdate each call DateTime.UtcNow separately, so when both fallbacks
            // apply their times can differ slightly.
            this.RuleFor(instance => instance.Created)
                .HasDefaultValue(instance =>
                {
                    instance.Created = DateTime.UtcNow;
                });

            this.RuleFor(instance => instance.LastUpdate)
                .HasDefaultValue(instance =>
                {
                    instance.LastUpdate = DateTime.UtcNow;
                });
        }
    }
}
