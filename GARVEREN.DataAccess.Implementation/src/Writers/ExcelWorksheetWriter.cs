/*
 * Writes a collection of objects into the current worksheet as one table, one row per object.
 * Headers are written only when the sheet is empty; otherwise rows are added from the sheet's
 * existing end row onward. Columns are then auto-fitted and the whole sheet is converted into a
 * table, with trace events marking the start and end of Write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Implementation.Information;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Events;
using GARVEREN.Infrastructure.Exceptions;

namespace GARVEREN.DataAccess.Implementation.Writers
{
    internal sealed class ExcelWorksheetWriter : ExcelBaseWorksheetWriter, IExcelWorksheetWriter
{
    public ExcelWorksheetWriter(IExcelWorksheetInformationForExportService worksheetInformationService, IEnumerable<TypeWriters.IExcelTypeWriter> typeWriters, IEventService eventService)
            : base(worksheetInformationService, typeWriters, eventService)
        {
        }

        public override ExcelWorksheetType SupportedWorksheetType => ExcelWorksheetType.Default;

        public void Write(IExcelWrapper wrapper, Type excelObjectType, IEnumerable<IExcelModuleObject> objects, ExcelSystemOfUnits units,
            Version sourceVersion, Version targetVersion)
        {
            Guard.IsNotNull(wrapper, nameof(wrapper));
            Guard.IsNotNull(excelObjectType, nameof(excelObjectType));
            IExcelModuleObject[] excelObjects = Guard.IsNotNull(objects, nameof(objects)).ToArray();

            EventService.Publish(LogEvent.Trace($"START {nameof(ExcelWorksheetWriter)}(IExcelWrapper, {excelObjectType.Name}, IEnumerable<IExcelModuleObject>, {units}, {sourceVersion}, {targetVersion})", nameof(Write)));

            WorksheetInformation worksheetInformation = WorksheetInformationService.GetWorksheetInformationForExport(excelObjectType, excelObjects, units, targetVersion);

            WriterMetaData metaData = new WriterMetaData(wrapper, worksheetInformation, units, sourceVersion, targetVersion);
            // Must run before WriteObjects, which takes its starting row from the dimension
            // returned here.
            ExcelWorksheetDimension dimensions = GetUpdatedSheetDimensionsAfterHeaders(metaData);

            WriteObjects(excelObjects, dimensions, metaData);

            EventService.Publish(LogEvent.Trace($"END {nameof(ExcelWorksheetWriter)}(IExcelWrapper, {excelObjectType.Name}, IEnumerable<IExcelModuleObject>, {units}, {sourceVersion}, {targetVersion})", nameof(Write)));
        }

        private ExcelWorksheetDimension GetUpdatedSheetDimensionsAfterHeaders(WriterMetaData metaData)
        {
            ExcelWorksheetDimension dimensions = metaData.ExcelWrapper.GetDimensionOfCurrentWorksheet();

            // A null dimension or zero rows count as an empty sheet. The dimension is read again
            // after the headers so that EndRow includes them.
            if (dimensions == null || dimensions.Rows == 0)
            {
                WriteHeaders(metaData, ExcelWorksheetType.Default);
                dimensions = metaData.ExcelWrapper.GetDimensionOfCurrentWorksheet();
            }

            return dimensions;
        }

        private void WriteObjects(IExcelModuleObject[] excelObjects, ExcelWorksheetDimension dimensions, WriterMetaData metaData)
        {
            for (int excelObjectArrayIndex = 0; excelObjectArrayIndex < excelObjects.Length; excelObjectArrayIndex++)
            {
                IExcelModuleObject excelObject = excelObjects[excelObjectArrayIndex];
                // The first object goes to dimensions.EndRow and each next object one row further;
                // with EndRow 5, objects 0, 1 and 2 land on rows 5, 6 and 7.
                int rowIndex = dimensions.EndRow + excelObjectArrayIndex;

                foreach (IPropertyInformation propertyInformation in metaData.WorksheetInformation.Properties)
                {
                    WriteObject(rowIndex, excelObject, propertyInformation, metaData);
                }
            }

            // Both calls run once after all rows so that they cover the appended data. They act on
            // the whole sheet, including any content that was already there.
            metaData.ExcelWrapper.AutoFitColumns();
            metaData.ExcelWrapper.ConvertCurrentSheetToTable();
        }
    }
}
