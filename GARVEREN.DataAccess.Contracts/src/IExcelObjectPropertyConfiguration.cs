/*
 * Describes how one property maps to a column. It covers ordering, variable-column flags, a
 * referenced type with a mode and separator, the format, unit handling, import and export
 * switches, an override read type and a version range. Headers can be requested plainly, per
 * system of units, or per unit and compatibility version. Values are read from and written to an
 * object instance, with the units and both source and target versions passed in on each call.
 */
namespace GARVEREN.DataAccess.Contracts
{
    using System;
    using System.Collections.Generic;

    using GARVEREN.Infrastructure.Configuration;
    using GARVEREN.DataAccess.Models;
    using GARVEREN.DataAccess.Models.Attributes;
    using GARVEREN.DataAccess.Models.Enums;

    internal interface IExcelObjectPropertyConfiguration : IObjectPropertyConfiguration
    {
        int Order { get; }

        bool IsVariableColumn { get; }

        bool IsVariableMasterColumn { get; }

        Type RefersTo { get; }

        ReferencesMode ReferenceMode { get; }

        char ReferencesSeparator { get; }

        string Format { get; }

        bool IsUnit { get; }
        
        bool Export { get; }

        bool Import { get; }

        Type ReadAsType { get; }

        Version MinimumVersion { get; }
        
        Version MaximumVersion { get; }

        /// <summary>
        /// Despite the name, this returns nothing and takes the lower bound of the version range as
        /// input.
        /// </summary>
        void IsVersionedFrom(Version minimumVersion);

        void IsVersionedTo(Version maximumVersion);

        string GetHeader();

        string GetHeader(ExcelSystemOfUnits unit);

        string GetHeader(ExcelSystemOfUnits unit, Version compatibilityVersion);

        IExcelObjectPropertyHeaderConfiguration GetHeaderConfiguration(Version compatibilityVersion);

        /// <summary>
        /// Returns every header configuration, whereas the overload above returns the one matching
        /// a compatibility version.
        /// </summary>
        IReadOnlyList<IExcelObjectPropertyHeaderConfiguration> GetHeaderConfigurations();

        object GetPropertyValue(object instance, ExcelSystemOfUnits unit, Version sourceVersion, Version targetVersion);

        void SetPropertyValue(object instance, object value, ExcelSystemOfUnits unit, Version sourceVersion, Version targetVersion);
    }
}
