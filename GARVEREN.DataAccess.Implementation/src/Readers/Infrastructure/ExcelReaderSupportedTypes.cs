/*
 * Combinable flags for readable value kinds; String is zero, so HasFlag(String) is true for any
 * value.
 */
using System;

namespace GARVEREN.DataAccess.Implementation.Readers.Infrastructure
{
    [Flags]
    internal enum ExcelReaderSupportedTypes
    {
        String = 0,
        Double = 1 << 0,
        Integer = 1 << 1,
        Guid = 1 << 2,
        DateTime = 1 << 3,
        Version = 1 << 5,
        Array = 1 << 6,
        Enumeration = 1 << 7
    }
}
