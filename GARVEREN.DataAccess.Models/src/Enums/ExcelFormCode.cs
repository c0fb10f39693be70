/*
 * Section shape codes numbered 0 to 23, where NotUsed is 0 and so is the default value. Mirrored
 * and flipped variants each get their own number, so every orientation of a shape is a separate
 * code and not a flag combined with a base shape.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelFormCode
    {
        NotUsed = 0,
        ISection = 1,
        RectangularHollowSection = 2,
        CircularHollowSection = 3,
        LSection = 4,
        ChannelSection = 5,
        TSection = 6,
        FullRectangularSection = 7,
        FullCircularSection = 8,
        TSectionFlipped = 9,
        LSectionMirrored = 10,
        LSectionFlipped = 11,
        LSectionMirrorFlipped = 12,
        ChannelSectionMirrored = 13,
        AsymmetricISection = 14,
        AsymmetricISectionFlipped = 15,
        ZSection = 16,
        ZSectionMirrored = 17,
        OmegaSection = 18,
        OmegaSectionFlipped = 19,
        SigmaSection = 20,
        SigmaSectionMirrored = 21,
        SigmaSectionFlipped = 22,
        SigmaSectionMirroredFlipped = 23,
    }
}
