/*
 * Declares a conversion contract for one property of one object type. Each implementation carries
 * version bounds, reports whether it applies to a source and target version pair, and converts a
 * value on export or import for a given unit system.
 */
using System;
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Implementation.Compatibility
{
    /// <summary>
    /// Provides a compatibility wrapper around an excel object
    /// </summary>
    internal interface IExcelObjectPropertyCompatibility
    {
        Type ObjectType { get; }

        string PropertyName { get; }

        Type PropertyType { get; }

        Version CompatibleWith { get; }

        Version MinimumVersion { get; }

        Version MaximumVersion { get; }


        bool IsCompatibilityFor(Version sourceVersion, Version targetVersion);

        object EnsureExportCompatibility(object instance, object value, ExcelSystemOfUnits unitSystem, Version targetVersion);

        object EnsureImportCompatibility(object instance, object value, ExcelSystemOfUnits unitSystem, Version sourceVersion);
        
    }
}
