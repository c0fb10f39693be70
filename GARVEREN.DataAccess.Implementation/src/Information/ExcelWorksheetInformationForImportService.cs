/*
 * Reads the header cells of the current worksheet and builds the layout used to import objects of
 * a configured type. Header problems are recorded in the caller's validation list rather than
 * thrown. The public method picks the first data row and how many header cells to scan from the
 * sheet dimensions and worksheet type, then keeps the properties that are importable for the
 * source version. It matches each non-blank header to one property, checks variable-column groups
 * against their master, and drops properties that found no column. Verification pads, renumbers or
 * removes the collected columns, so it has to run after all headers are read.
 */
namespace GARVEREN.DataAccess.Implementation.Information
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Contracts;
    using DataAccess.Models;
    using DataAccess.Models.Enums;
    using DataAccess.Models.Infrastructure;
    using DataAccess.Excel;
    using DataAccess.Validation.Messages;
    using Infrastructure;
    using Infrastructure.Configuration;
    using Infrastructure.Events;

    using Readers.Infrastructure;

    internal sealed class ExcelWorksheetInformationForImportService : IExcelWorksheetInformationForImportService
    {
        private readonly IExcelObjectConfigurator objectConfigurator;
        private readonly IEventService eventService;

        public ExcelWorksheetInformationForImportService(IExcelObjectConfigurator objectConfigurator, IEventService eventService)
        {
            this.objectConfigurator = objectConfigurator.IsNotNull("objectConfigurator");
            this.eventService = eventService.IsNotNull("eventService");
        }

        /// <summary>
        /// Information sheets keep their first row as data because their headers run down column 1;
        /// other sheets skip the header row, so dimensions starting at row 1 give a first data row
        /// of 2.
        /// </summary>
        public WorksheetInformation GetWorksheetInformationForImport(IExcelWrapper wrapper, Type objectType, List<ExcelValidationResult> validationErrors, ExcelSystemOfUnits unitSystem, Version compatibilityVersion)
        {
            var configuration = this.objectConfigurator.GetConfiguration(objectType);

            var dimensions = wrapper.GetDimensionOfCurrentWorksheet();
            var startIndex = configuration.WorksheetType == ExcelWorksheetType.Information
                                 ? dimensions.StartRow
                                 : dimensions.StartRow + 1;
            var info = new WorksheetInformation(startIndex, dimensions.EndRow);

            this.AddPropertiesForImport(info, configuration, compatibilityVersion);

            // Must run after the properties are added, because MultipleTables sheets take their
            // header count from the number of kept properties.
            var maxIndex = this.DetermineMaxColumnIndex(configuration.WorksheetType, dimensions, info);

            this.AddColumnsForImport(info, configuration, maxIndex, wrapper, validationErrors, compatibilityVersion);

            // Only checked when at least one variable property survived the import and version
            // filtering.
            if (info.Properties.Any(property => property.Configuration.IsVariableColumn))
            {
                this.VerifyVariableColumns(wrapper.CurrentWorksheetName, info, validationErrors);
            }

            // Runs after the variable check, so variable properties it emptied are removed here
            // and reported as missing columns.
            this.VerifyWorksheetInformation(wrapper.CurrentWorksheetName, info, validationErrors, unitSystem);

            return info;
        }

        private void AddPropertiesForImport(WorksheetInformation info, IExcelObjectConfiguration config, Version compatibilityVersion)
        {
            // Unlike export, properties keep their configured sequence and get no Order assigned
            // here; the sheet position is stored on each column instead.
            foreach (var property in config.Properties)
            {
                if (!property.Import)
                {
                    this.eventService.Publish(LogEvent.Debug($"{property} is configured to not import, skipping."));
                    continue;
                }

                // Applies the same inclusive version range test as export, but to the version the
                // file was written for.
                if (property.MinimumVersion > compatibilityVersion || compatibilityVersion > property.MaximumVersion)
                {
                    this.eventService.Publish(LogEvent.Debug($"{property} is configured for versions '{property.MinimumVersion}->{property.MaximumVersion}'. Source version '{compatibilityVersion}' does not fall within this range. Skipping this property for import."));
                    continue;
                }

                info.Properties.Add(property.IsVariableColumn
                                        ? (IPropertyInformation)new VariablePropertyInformation(property, compatibilityVersion)
                                        : new PropertyInformation(property));
            }
        }

        /// <summary>
        /// Gives how many header cells to scan: the last used column for Default sheets, the last
        /// used row for Information sheets, and the number of kept properties for MultipleTables
        /// sheets. Any other worksheet type throws.
        /// </summary>
        private int DetermineMaxColumnIndex(ExcelWorksheetType worksheetType, ExcelWorksheetDimension dimensions, WorksheetInformation info)
        {
            switch (worksheetType)
            {
                case ExcelWorksheetType.Default:
                    return dimensions.EndColumn;
                case ExcelWorksheetType.Information:
                    return dimensions.EndRow;
                case ExcelWorksheetType.MultipleTables:
                    return info.Properties.Count;
                default:
                    throw new ArgumentOutOfRangeException(nameof(worksheetType), worksheetType, null);
            }
        }

        private void AddColumnsForImport(WorksheetInformation info, IExcelObjectConfiguration config, int maxIndex, IExcelWrapper wrapper, List<ExcelValidationResult> validationErrors, Version compatibilityVersion)
        {
            // Header positions are 1-based, and blank headers are skipped without an error, so
            // gaps between headers are allowed.
            for (var index = 1; index <= maxIndex; index++)
            {
                var headerValue = this.GetHeaderValue(wrapper, index, config.WorksheetType);

                if (string.IsNullOrWhiteSpace(headerValue))
                {
                    continue;
                }

                // Non-breaking spaces become ordinary spaces before matching, so headers that
                // contain them still match the configured text.
                headerValue = headerValue.Replace('\xA0', ' ');

                IExcelObjectPropertyHeaderConfiguration matchedHeaderConfiguration = null;

                // The lambda records the header configuration it tested last; because
                // FirstOrDefault stops at the first match, a non-null value belongs to the
                // returned property.
                var property = info.Properties.FirstOrDefault(prop =>
                {
                    matchedHeaderConfiguration = prop.IsHeaderMatch(headerValue, compatibilityVersion);
                    return matchedHeaderConfiguration != null;
                });

                // An unmatched header that belongs to a property configured not to import is
                // skipped; any other unmatched header produces an InvalidColumnHeader error and no
                // column.
                if (property == null)
                {
                    // Columns that are written but never read, such as the derived node names, are skipped quietly.
                    if (config.Properties.Any(prop => !prop.Import && new PropertyInformation(prop).IsHeaderMatch(headerValue, compatibilityVersion) != null))
                    {
                        continue;
                    }

                    validationErrors.Add(new ExcelValidationResult(new ExcelWorksheetIdentifier(wrapper.CurrentWorksheetName),
                                                                   new InvalidColumnHeaderMessage(headerValue),
                                                                   ExcelValidationMessageSeverity.Error));
                    continue;
                }

                // The last entry of SupportedGarverenVersions is the cut-off for the
                // outdated-header check below.
                var lastSupportedGarverenVersion = ExcelConstants.SupportedGarverenVersions.Last();

                // Reports a header that matched a configuration other than the one for the source
                // version, when the source version is not past the cut-off and the matched
                // header's version is older than it. The column is still added afterwards, so the
                // data can be read despite the error.
                if (matchedHeaderConfiguration != null &&
                    matchedHeaderConfiguration != property.Configuration.GetHeaderConfiguration(compatibilityVersion) &&
                    compatibilityVersion <= lastSupportedGarverenVersion &&
                    matchedHeaderConfiguration.Version < lastSupportedGarverenVersion)
                {
                    var properHeaderConfiguration = property.Configuration.GetHeaderConfiguration(compatibilityVersion);

                    validationErrors.Add(new ExcelValidationResult(new ExcelWorksheetIdentifier(wrapper.CurrentWorksheetName),
                                                                   new IncorrectColumnHeaderMessage(headerValue, matchedHeaderConfiguration.Version, properHeaderConfiguration.Header, compatibilityVersion),
                                                                   ExcelValidationMessageSeverity.Error));
                }

                if (property.Configuration.IsVariableColumn)
                {
                    // Variable headers carry their repeat number in the text, so they are parsed
                    // rather than stored with number 1.
                    this.AddVariableColumnForImport(property, validationErrors, headerValue, index, wrapper);

                    //  sort the columns by orders, so a verify can be ran to determine if all slave properties have 
                    //  the exact same indexes as the master property
                    property.Columns = property.Columns.OrderBy(column => column.Order).ToList();
                }
                else
                {
                    // A plain property gets one column at the position where its header was found,
                    // with repeat number 1.
                    property.Columns.Add(new ColumnInformation(headerValue, index, 1));
                }
            }
        }

        private void AddVariableColumnForImport(IPropertyInformation property, List<ExcelValidationResult> validationErrors, string headerValue, int index, IExcelWrapper wrapper)
        {
            // The cast holds because AddPropertiesForImport creates every variable property as
            // VariablePropertyInformation.
            var variableProperty = (VariablePropertyInformation)property;
            // Matches, ignoring case, the stripped header, a word boundary, whitespace and one or
            // more digits; the stripped header followed by a space and 3 yields repeat number 3.
            // The pattern is not anchored, and the stripped header is inserted as is, so any regex
            // characters in it act as pattern syntax.
            var match = Regex.Match(headerValue, "(?<header>" + variableProperty.StrippedHeader + @"\b)\s(?<idx>[0-9]{1,})", RegexOptions.IgnoreCase);

            if (match.Success)
            {
                var column = int.Parse(match.Groups["idx"].Value);
                variableProperty.Columns.Add(new ColumnInformation(headerValue, index, column));
                return;
            }

            // A variable header without a trailing number is reported as an invalid header and
            // adds no column.
            validationErrors.Add(new ExcelValidationResult(new ExcelWorksheetIdentifier(wrapper.CurrentWorksheetName),
                                                           new InvalidColumnHeaderMessage(headerValue),
                                                           ExcelValidationMessageSeverity.Error));
        }

        /// <summary>
        /// Information sheets hold their headers down column 1, so index picks the row there; other
        /// sheets hold them across row 1.
        /// </summary>
        private string GetHeaderValue(IExcelWrapper wrapper, int index, ExcelWorksheetType type)
        {
            if (type == ExcelWorksheetType.Information)
            {
                return wrapper.GetStringValue(index, 1);
            }

            return wrapper.GetStringValue(1, index);
        }

        private void VerifyWorksheetInformation(string sheetName, WorksheetInformation info, List<ExcelValidationResult> validationErrors, ExcelSystemOfUnits unitSystem)
        {
            // ToArray takes a copy, so properties can be removed from info inside the loop.
            var missingColumnProperties = info.Properties.Where(property => property.Columns.Count == 0).ToArray();

            foreach (var property in missingColumnProperties)
            {
                info.Properties.Remove(property);
                // The message names the header for the chosen unit system and the property's
                // version range.
                validationErrors.Add(new ExcelValidationResult(new ExcelWorksheetIdentifier(sheetName),
                                                               new MissingColumnMessage(property.Configuration.GetHeader(unitSystem), property.Configuration.MinimumVersion, property.Configuration.MaximumVersion),
                                                               ExcelValidationMessageSeverity.Error));
            }
        }

        private void VerifyVariableColumns(string sheetName, WorksheetInformation info, List<ExcelValidationResult> validationErrors)
        {
            // Takes the first master; the as cast turns anything that is not a
            // VariablePropertyInformation into null, which is treated like having no master.
            var masterProperty = info.Properties.FirstOrDefault(property => property.Configuration.IsVariableColumn && property.Configuration.IsVariableMasterColumn) as VariablePropertyInformation;

            if (masterProperty == null)
            {
                //  if no master propery, the user did not use any variable column properties,
                //  so just clear out all columns from all variable column properties
                var variableProperties = info.Properties.Where(property => property.Configuration.IsVariableColumn).ToArray();

                foreach (var property in variableProperties)
                {
                    property.Columns.Clear();
                }

                return;
            }

            // Every other variable property is a slave, whose columns must carry the same repeat
            // numbers as the master's.
            var slaveProperties = info.Properties.Where(property => property.Configuration.IsVariableColumn && property.Configuration.IsVariableMasterColumn == false).ToArray();

            validationErrors.AddRange(this.VerifyVariableColumn(sheetName, masterProperty, slaveProperties));
        }

        private IReadOnlyList<ExcelValidationResult> VerifyVariableColumn(string sheetName, VariablePropertyInformation masterProperty, IPropertyInformation[] slaveProperties)
        {
            var validationResults = new List<ExcelValidationResult>();
            // Order here is the repeat number: AddVariableColumnForImport and the dummy columns
            // both pass it in the same constructor slot.
            var masterColumnIndexes = masterProperty.Columns.Select(column => column.Order).ToArray();
            var expectedColumnCount = masterProperty.Columns.Count;

            // The explicit cast in the foreach holds for the same reason as in
            // AddVariableColumnForImport.
            foreach (VariablePropertyInformation slaveProperty in slaveProperties)
            {
                // Iterating over a copy lets the helpers remove or renumber entries in the live
                // list.
                var columns = slaveProperty.Columns.ToArray();
                var slaveColumnIndexes = columns.Select(column => column.Order).ToArray();

                foreach (var slaveColumn in columns)
                {
                    // SingleOrDefault throws if the master has two columns with the same repeat
                    // number.
                    var masterColumn = masterProperty.Columns.SingleOrDefault(column => column.Order == slaveColumn.Order);

                    if (masterColumn == null)
                    {
                        // A slave column with no master partner is repaired according to the
                        // column counts: with more columns than the master it is dropped, with
                        // fewer a dummy is added for the first missing master number, and with
                        // equal counts it is renumbered to that number.
                        if (slaveProperty.Columns.Count > expectedColumnCount)
                        {
                            validationResults.Add(this.ValidateSlavePropertyWithMoreColumnsThanMasterProperty(slaveProperty, slaveColumn, sheetName));
                        }
                        else if (slaveProperty.Columns.Count < expectedColumnCount)
                        {
                            var missingIndexes = masterColumnIndexes.Except(slaveColumnIndexes).ToArray();
                            validationResults.Add(this.ValidateSlavePropertyWithLessColumnsThanMasterProperty(slaveProperty, missingIndexes, expectedColumnCount, sheetName));

                            // Refreshed because a dummy was added, so the next missing set leaves
                            // out the number just filled.
                            slaveColumnIndexes = slaveProperty.Columns.Select(column => column.Order).ToArray();
                        }
                        else
                        {
                            // Example: a master with 1, 2 and 3 and a slave with 1, 2 and 5 have
                            // equal counts; column 5 has no partner, the missing set is {3}, so it
                            // becomes number 3.
                            var missingIndexes = masterColumnIndexes.Except(slaveColumnIndexes).ToArray();
                            validationResults.Add(this.ValidateSlavePropertyWithWrongColumnIndex(masterProperty, slaveProperty, slaveColumn, missingIndexes, sheetName));

                            // Refreshed after the renumbering, so a later unmatched column is not
                            // given the same number.
                            slaveColumnIndexes = slaveProperty.Columns.Select(column => column.Order).ToArray();
                        }
                    }
                }

                // Pads any numbers still missing after the per-column repairs.
                this.VerifySlaveProperty(slaveProperty, masterColumnIndexes, sheetName, validationResults);
            }

            return validationResults;
        }

        private ExcelValidationResult ValidateSlavePropertyWithMoreColumnsThanMasterProperty(VariablePropertyInformation slaveProperty, IColumnInformation slaveColumn, string sheetName)
        {
            // Removing from the live list works because the caller iterates a copy; later columns
            // then see the smaller count.
            slaveProperty.Columns.Remove(slaveColumn);

            return new ExcelValidationResult(new ExcelWorksheetIdentifier(sheetName),
                                             new InvalidColumnHeaderMessage(slaveColumn.Header),
                                             ExcelValidationMessageSeverity.Error);
        }

        private ExcelValidationResult ValidateSlavePropertyWithLessColumnsThanMasterProperty(VariablePropertyInformation slaveProperty, int[] missingIndexes, int expectedColumnCount, string sheetName)
        {
            // The dummy has position -1 and takes the first missing master number, with false in
            // the slot where export passes the Import flag; the count in the message already
            // includes it.
            slaveProperty.Columns.Add(new ColumnInformation("dummy", -1, missingIndexes[0], false));

            // Raised as a warning, so the import goes on with the padded property.
            return new ExcelValidationResult(new ExcelWorksheetIdentifier(sheetName),
                                             new IncorrectVariableColumnCountMessage(slaveProperty.StrippedHeader, expectedColumnCount, slaveProperty.Columns.Count),
                                             ExcelValidationMessageSeverity.Warning);
        }

        private ExcelValidationResult ValidateSlavePropertyWithWrongColumnIndex(VariablePropertyInformation masterProperty, VariablePropertyInformation slaveProperty, IColumnInformation slaveColumn, int[] missingIndexes, string sheetName)
        {
            // The original number is kept for the message before the column is renumbered.
            var originalOrder = slaveColumn.Order;

            slaveColumn.Order = missingIndexes[0];
            // The renumbered column keeps its sheet position but is marked unreadable, and only an
            // Info message is raised.
            slaveColumn.CanBeRead = false;

            return new ExcelValidationResult(new ExcelWorksheetIdentifier(sheetName),
                                             new IncorrectVariableColumnIndexMessage(masterProperty.StrippedHeader, slaveProperty.StrippedHeader, originalOrder),
                                             ExcelValidationMessageSeverity.Info);
        }

        private void VerifySlaveProperty(VariablePropertyInformation slaveProperty, int[] masterColumnIndexes, string sheetName, List<ExcelValidationResult> validationResults)
        {
            var expectedColumnCount = masterColumnIndexes.Length;

            // Example: with master numbers 1, 2 and 3, a slave holding only 1 and 2 gets one
            // warning and a dummy column for 3.
            if (slaveProperty.Columns.Count < expectedColumnCount)
            {
                validationResults.Add(new ExcelValidationResult(new ExcelWorksheetIdentifier(sheetName),
                                                                new IncorrectVariableColumnCountMessage(slaveProperty.StrippedHeader, expectedColumnCount, slaveProperty.Columns.Count),
                                                                ExcelValidationMessageSeverity.Warning));

                // Except is a set difference, so each master number appears at most once in the
                // missing list.
                var missingIndexes = masterColumnIndexes.Except(slaveProperty.Columns.Select(column => column.Order).ToArray()).ToArray();

                foreach (var index in missingIndexes)
                {
                    slaveProperty.Columns.Add(new ColumnInformation("dummy", -1, index, false));
                }
            }
        }
    }
}
