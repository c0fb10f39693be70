using System;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Compatibility
{
    /// <summary>
    /// Base compatibility for an excel object property for an array of GARVEREN file versions.
    /// </summary>
    /// <typeparam name="TObject">Type of the object the property value is in.</typeparam>
    /// <typeparam name="TValue">Type of the property value.</typeparam>
    public abstract class BaseExcelObjectPropertyCompatibility<TObject, TValue> : IExcelObjectPropertyCompatibility where TObject : ExcelObjectBase
    {
        /// <summary>Gets the name of the property this compatibility is for.</summary>
        public abstract string PropertyName { get; }

        /// <summary>Gets the type of object, this compatibility can be applied to.</summary>
        public Type ObjectType => typeof(TObject);

        /// <summary>Gets the type of value, this compatibility can be applied to.</summary>
        public Type PropertyType => typeof(TValue);

        /// <summary>Gets the garveren file version this compatibility is compatible with.</summary>
        public abstract Version CompatibleWith { get; }

        /// <summary>Gets the minimum version of GARVEREN file this compatibility can be applied to.</summary>
        public virtual Version MinimumVersion => CompatibleWith;

        /// <summary>Gets the maximum version of GARVEREN file this compatibility can be applied to.</summary>
        public virtual Version MaximumVersion => ExcelConstants.SupportedGarverenVersions.Last();

        /// <summary>Gets a value indicating if this instance is a compatibility for a given source and target garveren file version.</summary>
        /// <param name="sourceVersion">Version of the current garveren file.</param>
        /// <param name="targetVersion">Target version of the garveren file.</param>
        /// <returns>True if this compatibility is applicable for the given source and target version of GARVEREN, otherwise false.</returns>
        public bool IsCompatibilityFor(Version sourceVersion, Version targetVersion)
        {
            // Returns true only when the conversion crosses this compatibility's version boundary.
            bool result;

            // check if source/target are completely within this compatibility
            if ((MinimumVersion <= sourceVersion && sourceVersion <= MaximumVersion) && (MinimumVersion <= targetVersion && targetVersion <= MaximumVersion))
                result = false;
            else
            {
                // A single-version compatibility has MinimumVersion == MaximumVersion ==
                // CompatibleWith. A range one covers a span of versions that all share the same
                // representation.
                bool isRangeCompatibility = MinimumVersion != MaximumVersion;
                // Upgrade direction. With source 1.0.4, target 2.1.0 and CompatibleWith 1.0.6, the
                // source is below and the target is at or above, so it applies.
                if (sourceVersion < targetVersion)
                {
                    // For a range, the source must lie below the whole span and the target must
                    // reach at least CompatibleWith.
                    if (isRangeCompatibility)
                        result = sourceVersion < MinimumVersion && (MaximumVersion <= targetVersion || CompatibleWith <= targetVersion);
                    else
                        result = sourceVersion < CompatibleWith && CompatibleWith <= targetVersion;
                }
                else
                {
                    // Downgrade or equal-version path. Equal versions already fall within the
                    // first branch when they are in range. For a range, the source must lie above
                    // the whole span.
                    if (isRangeCompatibility)
                        result = sourceVersion > MaximumVersion && (MinimumVersion >= targetVersion || MaximumVersion >= targetVersion);
                    else
                        result = sourceVersion > CompatibleWith && CompatibleWith >= targetVersion;
                }
            }

            // Returns false when both versions lie inside the range, because no representation
            // change happens between them.
            return result;
        }

        /// <summary>Ensures export compatibility.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param>
        /// <param name="unitSystem">The unit system of the value.</param>
        /// <param name="sourceVersion">Version of the original garveren file.</param>
        /// <returns>The new instance, which is upgraded or downgraded depending on the version of the garveren file the object was taken from.</returns>
        /// <exception cref="ExcelCompatibilityException">
        /// Thrown when the instance is null or instance of a wrong type.
        /// </exception>
        public object EnsureExportCompatibility(object instance, object value, ExcelSystemOfUnits unitSystem, Version sourceVersion)
        {
            // The instance is checked before the version test, so a null or wrong-typed instance
            // throws even when the value would pass through unchanged.
            Guard.IsNotNull(instance, nameof(instance));
            TObject castedInstance = Guard.IsOfType<TObject>(instance, nameof(instance));

            // A value from a version this compatibility covers already has the right shape and is
            // returned as is.
            if (sourceVersion == CompatibleWith || (MinimumVersion <= sourceVersion && sourceVersion <= MaximumVersion))
                return value;

            // A source at or below CompatibleWith comes from an older format and is upgraded. A
            // newer source is downgraded.
            return sourceVersion <= CompatibleWith
                ? this.ExportUpgrade(castedInstance, value, unitSystem)
                : this.ExportDowngrade(castedInstance, value, unitSystem);
        }

        /// <summary>Upgrades the excel object property value from the lower version for export.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param>
        /// <param name="unitSystem">The unit system of the value.</param>
        /// <returns>New upgraded property value.</returns>
        protected virtual TValue ExportUpgrade(TObject instance, object value, ExcelSystemOfUnits unitSystem)
        {
            // Null is allowed only for Nullable<T> value types. For other types a null value
            // reaches the type guard.
            if (value == null && Nullable.GetUnderlyingType(typeof(TValue)) != null)
                return default(TValue);

            // The default behaviour is a type-checked pass-through. Subclasses override it to
            // actually transform the value.
            return (TValue)Guard.IsOfType(value, nameof(value), typeof(TValue));
        }

        /// <summary>Downgrades the excel object property value from the higher version for export.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param><param name="unitSystem">The unit system of the value.</param>
        /// <returns>The downgraded property value.</returns>
        protected virtual TValue ExportDowngrade(TObject instance, object value, ExcelSystemOfUnits unitSystem)
        {
            if (value == null && Nullable.GetUnderlyingType(typeof(TValue)) != null)
                return default(TValue);

            return (TValue)Guard.IsOfType(value, nameof(value), typeof(TValue));
        }

        /// <summary>Ensures import compatibility.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param>
        /// <param name="unitSystem">The unit system of the value.</param>
        /// <param name="sourceVersion">Version of the original garveren file.</param>
        /// <returns>The new instance, which is upgraded or downgraded depending on the version of the garveren file the object was taken from.</returns>
        /// <exception cref="ExcelCompatibilityException">
        /// Thrown when the instance is null or instance of a wrong type.
        /// </exception>
        public object EnsureImportCompatibility(object instance, object value, ExcelSystemOfUnits unitSystem, Version sourceVersion)
        {
            Guard.IsNotNull(instance, nameof(instance));
            TObject castedInstance = Guard.IsOfType<TObject>(instance, nameof(instance));

            // Same pass-through rule as export, so values from covered versions are never touched.
            if (sourceVersion == CompatibleWith || (MinimumVersion <= sourceVersion && sourceVersion <= MaximumVersion))
                return value;

            // This mirrors the export branch. The split is strict here, but sourceVersion ==
            // CompatibleWith has already returned above, so both branches choose the same path.
            return sourceVersion > CompatibleWith
                ? this.ImportDowngrade(castedInstance, value, unitSystem)
                : this.ImportUpgrade(castedInstance, value, unitSystem);
        }

        /// <summary>Upgrades the excel object property value from the lower version for import.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param>
        /// <param name="unitSystem">The unit system of the value.</param>
        /// <returns>New upgraded property value.</returns>
        protected virtual TValue ImportUpgrade(TObject instance, object value, ExcelSystemOfUnits unitSystem)
        {
            if (value == null && Nullable.GetUnderlyingType(typeof(TValue)) != null)
                return default(TValue);

            return (TValue)Guard.IsOfType(value, nameof(value), typeof(TValue));
        }

        /// <summary>Downgrades the excel object property value from the higher version for import.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param><param name="unitSystem">The unit system of the value.</param>
        /// <returns>The downgraded property value.</returns>
        protected virtual TValue ImportDowngrade(TObject instance, object value, ExcelSystemOfUnits unitSystem)
        {
            if (value == null && Nullable.GetUnderlyingType(typeof(TValue)) != null)
                return default(TValue);

            return (TValue)Guard.IsOfType(value, nameof(value), typeof(TValue));
        }
    }
}
