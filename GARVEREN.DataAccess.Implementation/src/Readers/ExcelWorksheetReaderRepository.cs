/*
 * Maps each worksheet type to the single reader that reports it in ReaderFor, built once from the
 * injected readers. ToDictionary throws an ArgumentException when two readers share a ReaderFor,
 * so duplicates fail at construction. Get throws ArgumentOutOfRangeException for a type that has
 * no reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Readers
{
    internal sealed class ExcelWorksheetReaderRepository : IExcelWorksheetReaderRepository
    {
        private readonly Dictionary<ExcelWorksheetType, IExcelWorksheetReader> readers;

        public ExcelWorksheetReaderRepository(IEnumerable<IExcelWorksheetReader> readers)
        {
            this.readers = Guard.IsNotNull(readers, nameof(readers)).ToDictionary(reader => reader.ReaderFor);
        }

        public IExcelWorksheetReader Get(ExcelWorksheetType type)
        {
            if (!readers.ContainsKey(type))
            {
                throw new ArgumentOutOfRangeException(nameof(type));
            }

            return readers[type];
        }
    }
}
