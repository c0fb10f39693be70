using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GARVEREN.DataAccess.Models
{
    /// <summary>
    /// Defines a result of failed <c>validation</c> for all <see cref="IExcelModuleObject"/> impl.
    /// </summary>
    public sealed class ExcelValidationResult
    {
        /// <summary>
        /// Gets the identifier for the invalid module object.
        /// </summary>
        public IExcelModuleObject Identifier { get; }

        /// <summary>
        /// Gets a read only collection with the validation messages.
        /// </summary>
        public IReadOnlyCollection<IExcelValidationMessage> ValidationResults { get; }

        /// <summary>
        /// Gets the severity of this validation result.
        /// </summary>
        public ExcelValidationMessageSeverity Severity { get; }

        /// <summary>
        /// Creates a new instance of <see cref="ExcelValidationResult"/>.
        /// </summary>
        /// <param name="identifier">The identifier for the invalid module object.</param>
        /// <param name="validationMessages">A read only collection with the validation messages.</param>
        /// <param name="severity">The severity of this validation result. (optional, default = <see cref="ExcelValidationMessageSeverity.Error"/>)</param>
        /// <exception cref="ArgumentNullException">Thrown if the <paramref name="validationMessages"/> is null.</exception>
        public ExcelValidationResult(IExcelModuleObject identifier, IReadOnlyCollection<IExcelValidationMessage> validationMessages, ExcelValidationMessageSeverity severity = ExcelValidationMessageSeverity.Error)
        {
            // An empty message collection is accepted; the result then formats with no message
            // lines.
            Guard.IsNotNull(validationMessages, nameof(validationMessages));
            Guard.IsDefined(severity, nameof(severity));

            // The collection is stored by reference, not copied.
            this.ValidationResults = validationMessages;
            this.Severity = severity;
            // The identifier is not null-checked, but ToString and Format dereference it and throw
            // on null.
            this.Identifier = identifier;
        }

        /// <summary>
        /// Creates a new instance of <see cref="ExcelValidationResult"/>.
        /// </summary>
        /// <param name="identifier">The identifier for the invalid module object.</param>
        /// <param name="validationMessage">A validation message.</param>
        /// <param name="severity">The severity of this validation result. (optional, default = <see cref="ExcelValidationMessageSeverity.Error"/>)</param>
        /// <exception cref="ArgumentNullException">Thrown if the <paramref name="validationMessage"/> is null.</exception>
        public ExcelValidationResult(IExcelModuleObject identifier, IExcelValidationMessage validationMessage, ExcelValidationMessageSeverity severity = ExcelValidationMessageSeverity.Error)
            : this(identifier, new[] { validationMessage }, severity)
        {
        }

        #region Overrides of Object

        /// <summary>
        /// Produces the grouping, then "- name:", then one "-&gt; message" line per message, joined
        /// with the platform newline.
        /// </summary>
        public override string ToString()
        {
            var resultMessages = this.ValidationResults
                                     .Select(result => "-> " + result.Message)
                                     .ToArray();

            var joinedResults = string.Join(Environment.NewLine, resultMessages);

            return this.Identifier.ObjectGrouping + Environment.NewLine
                       + "- " + this.Identifier.ObjectName + ":" + Environment.NewLine
                       + joinedResults;
        }

        #endregion

        #region Formatting

        /// <summary>
        /// Formats a list of validation errors into a readable format.
        /// </summary>
        public static string Format(IReadOnlyList<ExcelValidationResult> validationResults)
        {
            // Groups first by severity, then within each severity by object grouping. The ordering
            // is by the numeric severity enum value, so the order of the enum members decides the
            // order of the report sections.
            var groupedValidationErrors = validationResults
                                          .GroupBy(result => result.Severity)
                                          .ToDictionary(value => value.Key, value => value.GroupBy(result => result.Identifier.ObjectGrouping))
                                          .OrderBy(dictionary => dictionary.Key);

            // An empty input gives an empty string, so there are no section headers for no
            // results.
            return groupedValidationErrors.Any() ? FormatValidationResults(groupedValidationErrors) : string.Empty;
        }

        private static string FormatValidationResults(IOrderedEnumerable<KeyValuePair<ExcelValidationMessageSeverity, IEnumerable<IGrouping<string, ExcelValidationResult>>>> results)
        {
            var builder = new System.Text.StringBuilder();
            foreach (var result in results)
            {
                // Example header: severity Error becomes "[ERROR]". ToUpper uses the current
                // culture.
                builder.AppendLine("[" + result.Key.ToString().ToUpper() + "]");

                var severityGroups = result.Value;
                ProcessSeverityGroups(severityGroups, builder);

                // A blank line separates severity sections.
                builder.AppendLine();
            }

            return builder.ToString();
        }

        private static void ProcessSeverityGroups(IEnumerable<IGrouping<string, ExcelValidationResult>> severityGroups, System.Text.StringBuilder sb)
        {
            foreach (var valueGroup in severityGroups)
            {
                sb.AppendLine(valueGroup.Key);

                // Results are merged under the object name, falling back to the identifier only
                // when the name is null. Two objects with the same name in the same grouping
                // therefore print as one entry.
                var groupedByIdentifier = valueGroup.GroupBy(key => key.Identifier.ObjectName ?? key.Identifier.ObjectIdentifier);
                ProcessGroupResults(groupedByIdentifier, sb);
            }
        }

        private static void ProcessGroupResults(IEnumerable<IGrouping<string, ExcelValidationResult>> results, System.Text.StringBuilder sb)
        {
            foreach (var group in results)
            {
                sb.AppendLine("\t- " + group.Key + ":");

                // Messages from every result that shares the key are listed together, in input
                // order.
                var messages = group.SelectMany(result => result.ValidationResults).Select(result => result.Message).ToArray();
                ProcessResultMessages(messages, sb);
            }
        }

        private static void ProcessResultMessages(string[] messages, System.Text.StringBuilder sb)
        {
            foreach (var message in messages)
            {
                sb.AppendLine("\t\t -> " + message);
            }
        }

        #endregion
    }
}
