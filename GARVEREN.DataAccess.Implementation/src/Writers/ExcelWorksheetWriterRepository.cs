/*
 * Picks the worksheet writer for a given worksheet type from the writers supplied at construction,
 * which are copied into an array once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.Infrastructure;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Writers
{
    internal sealed class ExcelWorksheetWriterRepository : IExcelWorksheetWriterRepository
    {
        private readonly IEnumerable<IExcelWorksheetWriter> writers;

        public ExcelWorksheetWriterRepository(IEnumerable<IExcelWorksheetWriter> writers)
        {
            this.writers = Guard.IsNotNull(writers, nameof(writers)).ToArray();
        }

        public IExcelWorksheetWriter Get(ExcelWorksheetType type)
        {
            Guard.IsDefined(type, nameof(type));

            // Single throws InvalidOperationException when no writer, or more than one writer,
            // reports this type.
            return writers.Single(writer => writer.SupportedWorksheetType == type);
        }
    }
}
