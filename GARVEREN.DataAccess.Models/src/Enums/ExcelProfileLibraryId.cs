/*
 * Profile shapes are numbered 0 to 44 purely by position, and no value is pinned. Inserting or
 * reordering members changes the number of every later shape, which matters wherever these values
 * are kept as integers.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelProfileLibraryId
    {
        Circle,
        Rectangle,
        DoubleRectangle,
        TripleRectangle,
        RectangleWithPlates,
        DoubleRectangleWithPlates,
        ISection,
        ISectionWithHaunch,
        TSection,
        CSection,
        LSection,
        LSectionOpposite,
        USection,
        Oval,
        Pipe,
        Polygon,
        XSection,
        ZSection,
        Box,
        DoubleBox,
        IRolled,
        IRolledAsymmetric,
        Tube,
        Angle,
        Channel,
        TTee,
        ZZee,
        ColdFormedChannel,
        ColdFormedChannelWithLips,
        ColdFormedZee,
        Trapezoid,
        ISectionWithHaunchAsymmetric,
        TSectionWithHaunch,
        DoubleISection,
        DoubleChannelFtf,
        DoubleChannelBtb,
        StarredAngle,
        DoubleAngleBtb,
        DoubleAngleFtf,
        DoubleAngleBtbLl,
        DoubleAngleFtfLl,
        FourAngleBtb,
        FourAngleFtf,
        FourAngleI,
        DoublePipe
    }
}
