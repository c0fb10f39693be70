/*
 * Wraps an array of 2D points that forms a polygon contour.
 */
using System;
using GARVEREN.DataAccess.Models.Interfaces;

namespace GARVEREN.DataAccess.Models.Subtypes.CrossSectionShape
{
    public sealed class ExcelPolygonContour
    {
        public ExcelPolygonContour()
        {
            // Starts from an empty array rather than null, so Points can be iterated immediately.
            this.Points = Array.Empty<ExcelPoint2D>();
        }

        public ExcelPolygonContour(params ExcelPoint2D[] points)
        {
            // Stores the array reference as given, so later changes to a caller's array show
            // through. Calling with no arguments passes an empty array.
            this.Points = points;
        }

        public ExcelPoint2D[] Points { get; set; }
    }
}
