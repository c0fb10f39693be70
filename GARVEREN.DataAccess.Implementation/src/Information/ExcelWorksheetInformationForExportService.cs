/*
 * Builds the worksheet layout for writing a list of objects to Excel: which configured properties
 * are exported and which sheet position each of their columns takes. The public method reads the
 * type's configuration, then picks and numbers the exported properties. It gives each plain
 * property one column at its own position and expands variable properties into repeated,
 * interleaved columns sized by the longest master array. Finally it moves the Id column past all
 * others. Each step reads what the one before wrote into the shared WorksheetInformation, so the
 * call order matters.
 */
namespace GARVEREN.DataAccess.Implementation.Information
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Contracts;
    using DataAccess.Models.Interfaces;
    using DataAccess.Models.Enums;
    using Infrastructure;
    using Infrastructure.Configuration;
    using Infrastructure.Events;

    internal sealed class ExcelWorksheetInformationForExportService : IExcelWorksheetInformationForExportService
    {
        private readonly IExcelObjectConfigurator objectConfigurator;
        private readonly IEventService eventService;

        public ExcelWorksheetInformationForExportService(IExcelObjectConfigurator objectConfigurator, IEventService eventService)
        {
            this.objectConfigurator = objectConfigurator.IsNotNull("objectConfigurator");
            this.eventService = eventService.IsNotNull("eventService");
        }

        /// <summary>
        /// Rows run from 1 to the object count plus one, so three objects give rows 1 to 4.
        /// Arguments are checked before any work is done.
        /// </summary>
        public WorksheetInformation GetWorksheetInformationForExport(Type objectType, IEnumerable<IExcelModuleObject> objects, ExcelSystemOfUnits unitSystem, Version compatibilityVersion)
        {
            objectType.IsNotNull("objectType");
            objects.IsNotNull("objects");
            unitSystem.IsDefined("unitSystem");
            compatibilityVersion.IsNotNull("compatibilityVersion");

            var configuration = this.objectConfigurator.GetConfiguration(objectType);

            //  add 1 for the header row
            var info = new WorksheetInformation(1, objects.Count() + 1);

            // Properties must be added and numbered first, because the column steps below read
            // their Order and configuration from info.
            this.AddPropertiesForExport(info, configuration, compatibilityVersion);

            this.AddNonVariableColumnsForExport(info, unitSystem, compatibilityVersion);

            this.AddVariableColumnsForExport(info, objects, unitSystem, compatibilityVersion);

            // Runs last so that it sees the positions of all other columns, including the variable
            // ones.
            this.UpdateIdColumnForExport(info);

            return info;
        }

        private void AddPropertiesForExport(WorksheetInformation info, IExcelObjectConfiguration config, Version compatibilityVersion)
        {
            // Sorting by the configured Order and then counting only kept properties gives dense
            // positions: configured orders 1, 3 and 7, with the middle one skipped, become 1 and
            // 2.
            var properties = config.Properties.OrderBy(property => property.Order).ToArray();
            var index = 1;

            foreach (var property in properties)
            {
                if (!property.Export)
                {
                    this.eventService.Publish(LogEvent.Debug($"{property} is configured to not export, skipping."));
                    continue;
                }

                // A property is kept only when the target version lies in its inclusive range from
                // MinimumVersion to MaximumVersion.
                if (property.MinimumVersion > compatibilityVersion || compatibilityVersion > property.MaximumVersion)
                {
                    this.eventService.Publish(LogEvent.Debug($"{property} is configured for versions '{property.MinimumVersion}->{property.MaximumVersion}'. Target version '{compatibilityVersion}' does not fall within this range. Skipping this property for export."));
                    continue;
                }

                // Variable properties get the variable-aware information object, which the import
                // service later casts back to.
                var propertyInformation = property.IsVariableColumn
                                              ? (IPropertyInformation)new VariablePropertyInformation(property, compatibilityVersion)
                                              : new PropertyInformation(property);
                propertyInformation.Order = index;

                info.Properties.Add(propertyInformation);

                index++;
            }
        }

        private void AddNonVariableColumnsForExport(WorksheetInformation info, ExcelSystemOfUnits unitSystem, Version compatibilityVersion)
        {
            var properties = info.Properties.Where(property => !property.Configuration.IsVariableColumn);

            foreach (var property in properties)
            {
                // Each plain property gets exactly one column, at its dense Order and with repeat
                // number 1, using the header for the chosen unit system.
                property.Columns.Add(new ColumnInformation(property.Configuration.GetHeader(unitSystem, compatibilityVersion), property.Order, 1, property.Configuration.Import, property.Configuration.Export));
            }
        }

        private void AddVariableColumnsForExport(WorksheetInformation info, IEnumerable<IExcelModuleObject> objects, ExcelSystemOfUnits unitSystem, Version compatibilityVersion)
        {
            if (info.Properties.Any(property => property.Configuration.IsVariableColumn) == false)
            {
                return;
            }

            var properties = info.Properties.Where(property => property.Configuration.IsVariableColumn).ToArray();
            // Single throws unless exactly one kept variable property is marked as master; its
            // array length decides how many times every variable property repeats.
            var masterProperty = properties.Single(property => property.Configuration.IsVariableMasterColumn);

            // The repeat count is the longest master array across all objects. An empty object
            // list gives zero repeats, and the cast throws if the master value is not an object array.
            var maxSize = objects.Select(obj => ((object[])masterProperty.Configuration.GetPropertyValue(obj)).Length).DefaultIfEmpty(0).Max();

            foreach (var property in properties)
            {
                for (var index = 0; index < maxSize; index++)
                {
                    // Repeats are interleaved across the variable properties: with two variable
                    // properties at Orders 4 and 5 and three repeats, the first takes positions 4,
                    // 6 and 8 and the second takes 5, 7 and 9.
                    var order = property.Order + index * properties.Length;
                    // The {index} placeholder in the header becomes the 1-based repeat number,
                    // which is also passed as the column's third argument.
                    property.Columns.Add(new ColumnInformation(property.Configuration.GetHeader(unitSystem, compatibilityVersion).Replace("{index}", $"{index + 1}"),
                                                               order,
                                                               index + 1,
                                                               property.Configuration.Import,
                                                               property.Configuration.Export));
                }
            }
        }

        private void UpdateIdColumnForExport(WorksheetInformation info)
        {
            // SingleOrDefault throws if more than one property is named Id; with none, the layout
            // is left as it is.
            var idProperty = info.Properties.SingleOrDefault(property => property.Configuration.PropertyName == "Id");

            if (idProperty == null)
            {
                return;
            }

            // Takes the highest position among all non-Id columns; if the others end at position
            // 9, the Id column moves to 10.
            var maxIndex = info.Properties
                               .Where(property => property.Configuration.PropertyName != "Id")
                               .SelectMany(property => property.Columns.Select(column => column.RowOrColumnIndex))
                               .Max();

            // Only the first column of the Id property is moved.
            idProperty.Columns[0].RowOrColumnIndex = maxIndex + 1;
        }
    }
}
