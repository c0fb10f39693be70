/*
 * Reports worksheets in a workbook whose names match no configured sheet of the accepted types.
 * GetConfiguredSheetNames collects the Worksheet of every accepted type that has a configuration.
 * Validate then compares each workbook sheet name against that set, ignoring case.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Validation.Interfaces;
using GARVEREN.DataAccess.Validation.Messages;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Validation.Custom
{
    [UsedImplicitly]
    internal sealed class ExcelWorksheetNameValidator : IWorksheetNameValidator
    {
        private readonly IExcelObjectConfigurator objectConfigurator;

        public ExcelWorksheetNameValidator([NotNull] IExcelObjectConfigurator objectConfigurator)
        {
            this.objectConfigurator = Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));
        }

        public IReadOnlyList<ExcelValidationResult> Validate([NotNull] IExcelWrapper excelWrapper, [NotNull] IReadOnlyCollection<System.Type> acceptedTypes)
        {
            Guard.IsNotNull(excelWrapper, nameof(excelWrapper));
            Guard.IsNotNull(acceptedTypes, nameof(acceptedTypes));

            var allConfiguredSheetNames = GetConfiguredSheetNames(acceptedTypes);

            // The comparison ignores case. For example, a workbook with "Data" and "Notes" against
            // the configured "DATA" leaves only "Notes" unknown.
            var unknownSheetNames = excelWrapper
                .GetWorksheetNames()
                .Where(name => !allConfiguredSheetNames.Contains(name, System.StringComparer.OrdinalIgnoreCase))
                .ToArray();

            // An empty array, never null, is returned when every sheet is known.
            if (!unknownSheetNames.Any())
            {
                return new ExcelValidationResult[] { };
            }

            // All unknown names go into one workbook-level result with Warning severity rather
            // than one result per sheet.
            return new[]
            {
                new ExcelValidationResult(new ExcelWorkbookIdentifier(), new InvalidWorksheetNameMessage(unknownSheetNames), ExcelValidationMessageSeverity.Warning)
            };
        }

        private ICollection<string> GetConfiguredSheetNames(IReadOnlyCollection<System.Type> acceptedTypes)
        {
            // Accepted types without a configuration are skipped, so GetConfiguration is never
            // called for them.
            var allConfiguredSheetNames = acceptedTypes
                .Where(type => objectConfigurator.HasConfigurationFor(type))
                .Select(type => objectConfigurator.GetConfiguration(type).Worksheet);
            // Duplicate sheet names, including ones that differ only in case, are reduced to one
            // entry before the set is returned as a list.
            return new HashSet<string>(allConfiguredSheetNames, System.StringComparer.OrdinalIgnoreCase).ToList();
        }
    }
}
