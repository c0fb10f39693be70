/*
 * Load categories are numbered 0 to 11 in order. Other is pinned at Int32.MaxValue, so members
 * added before it leave its value unchanged.
 */
using System;

namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelLoad
    {
        Domestic,
        Offices,
        Congregation,
        Shopping,
        Storage,
        VehicleSmallerThan30kN,
        VehicleLargerThan30kN,
        Roofs,
        Snow,
        Wind,
        Temperature,
        ConstructionLoads,
        Other = Int32.MaxValue
    }
}
