/*
 * Point target given by force action, origin, position, repeat count, and a reference member or
 * node. PositionX and DeltaX are typed object, so callers must check their runtime type.
 */
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IExcelPointStructuralReference : IExcelHasCoordinateDefinition
    {
        ExcelPointForceAction? ForceAction { get; set; }

        ExcelOrigin? Origin { get; set; }

        object PositionX { get; set; }

        int? Repeat { get; set; }

        object DeltaX { get; set; }

        string ReferenceMember { get; set; }

        string ReferenceNode { get; set; }
    }
}
