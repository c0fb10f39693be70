/*
 * Holds a named point through nullable X, Y and Z lengths.
 */
using System;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
    public sealed class ExcelStructuralPointConnection : ExcelObjectBase
    {
        public ExcelStructuralPointConnection()
        {
        }

        /// <summary>
        /// Takes non-nullable lengths, so a point built this way always has all three coordinates.
        /// The empty constructor leaves them null.
        /// </summary>
        public ExcelStructuralPointConnection(Guid id, string name, Length x, Length y, Length z)

        {
            Id = id;
            Name = name;
            X = x;
            Y = y;
            Z = z;
        }

        public Length? X { get; set; }
        public Length? Y { get; set; }
        public Length? Z { get; set; }
    }
}
