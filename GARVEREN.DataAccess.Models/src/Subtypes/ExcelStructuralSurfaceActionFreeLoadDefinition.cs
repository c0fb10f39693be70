/*
 * Holds up to three indexed pressure values for a surface load, and each index and value may be
 * left unset.
 */
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Subtypes
{
    public sealed class ExcelStructuralSurfaceActionFreeLoadDefinition
    {
        public int? IndexFirst { get; set; }
        public Pressure? ValueFirst { get; set; }

        public int? IndexSecond { get; set; }
        public Pressure? ValueSecond { get; set; }

        public int? IndexThird { get; set; }
        public Pressure? ValueThird { get; set; }
    }
}
