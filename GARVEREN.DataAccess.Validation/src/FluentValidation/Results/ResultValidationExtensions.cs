/*
 * Adds a rule-builder extension that checks an optional load-combination key made of factor*name
 * pairs joined by '+'. It reports one detailed failure per bad pair through the validation
 * context, rather than relying on a single generic message.
 */
using FluentValidation;
using FluentValidation.Results;
using System;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Results
{
    internal static class ResultValidationExtensions
    {
        internal static IRuleBuilderOptions<TObject, string> HasValidCombinationKey<TObject>(this IRuleBuilder<TObject, string> builder)
        {
            return builder.Must(
                (instance, value, context) =>
                {
                    // A null, empty or whitespace key passes, which makes the key optional.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        return true;
                    }

                    // The flag lets every part be checked before the result is decided, so all bad
                    // parts are reported in one pass.
                    bool addedFailure = false;

                    // For example, "1.35*DL+1.5*LL" yields "1.35*DL" and "1.5*LL". A trailing '+'
                    // yields an empty part, which fails the next check.
                    var parts = value.Split('+');

                    foreach (var part in parts)
                    {
                        var s = part.Split('*');
                        // "DL" splits into one piece and "1*2*DL" into three, and both fail.
                        if (s.Length != 2)
                        {
                            context.AddFailure(new ValidationFailure(context.PropertyName, $"Invalid combination key part '{part}': does not contain 2 values separated by '*'") { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
                            addedFailure = true;
                        }
                        else
                        {
                            // Without a format provider, TryParse uses the current culture, so the
                            // accepted decimal separator depends on machine settings.
                            if (!double.TryParse(s[0], out var factor))
                            {
                                context.AddFailure(new ValidationFailure(context.PropertyName, $"Invalid combination key part '{part}': first value '{s[0]}' could not be parsed as a number") { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
                                addedFailure = true;
                            }

                            // A single part can fail both the number check and the name check,
                            // which adds two failures for it.
                            if (string.IsNullOrWhiteSpace(s[1]))
                            {
                                context.AddFailure(new ValidationFailure(context.PropertyName, $"Invalid combination key part '{part}': no load case name provided in second value") { ErrorCode = "NotEmptyValidator" });
                                addedFailure = true;
                            }
                        }
                    }

                    // Succeed in case no failure occurred.
                    return !addedFailure;
                });
        }
    }
}
