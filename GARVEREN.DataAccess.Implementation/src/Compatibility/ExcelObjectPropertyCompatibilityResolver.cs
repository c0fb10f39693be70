using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Compatibility
{
    /// <summary>Resolver of excel object property compatibilities.</summary>
    internal sealed class ExcelObjectPropertyCompatibilityResolver : IExcelObjectPropertyCompatibilityResolver
    {
        /// <summary>
        /// Copied to an array in the constructor, so later changes to the injected sequence have no
        /// effect and the sequence is enumerated only once.
        /// </summary>
        private readonly IEnumerable<IExcelObjectPropertyCompatibility> compatibilities;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelObjectPropertyCompatibilityResolver"/> class.
        /// </summary>
        /// <param name="compatibilities">Collection of excel object property compatibilities.</param>
        public ExcelObjectPropertyCompatibilityResolver(IEnumerable<IExcelObjectPropertyCompatibility> compatibilities)
        {
            // Materializing the sequence here makes every resolve call see the same fixed set.
            this.compatibilities = Guard.IsNotNull(compatibilities, nameof(compatibilities)).ToArray();
        }

        /// <summary>Resolves a specific instance of IExcelObjectPropertyCompatibility.</summary>
        /// <param name="objectType">Type of the object the property is in.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="compatibilityVersion">
        /// Version of the file format, the compatibility is for.
        /// </param>
        /// <returns>
        /// If there is an exact match compatibility, which can be used for conversion of objects
        /// imported from or exported into the given garveren file version; otherwise null.
        /// </returns>
        public IExcelObjectPropertyCompatibility ResolveSpecific(Type objectType, string propertyName, Version compatibilityVersion)
        {
            // Needs an exact version match. A range compatibility is found only by its
            // CompatibleWith version, not by versions inside its range.
            return this.ResolveAll(objectType, propertyName).FirstOrDefault(compatibility => compatibility.CompatibleWith == compatibilityVersion);
        }

        /// <summary>
        /// Resolves all instances of IExcelObjectPropertyCompatibility available for a given type and name of property.
        /// </summary>
        /// <param name="objectType">Type of the object the property is in.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        /// All IExcelObjectPropertyCompatibility converters is there are any, which can be used for conversion of objects
        /// imported from or exported into the given garveren file version; may return empty array if none; never returns null.
        /// </returns>
        public IEnumerable<IExcelObjectPropertyCompatibility> ResolveAll(Type objectType, string propertyName)
        {
            // Matches on exact type, so a compatibility registered for a base type does not apply
            // to subclasses. Results are sorted ascending by version, so callers can apply them in
            // order when stepping across versions.
            return this.compatibilities.Where(compatibility => compatibility.ObjectType == objectType && compatibility.PropertyName == propertyName).OrderBy(compatibility => compatibility.CompatibleWith).ToArray();
        }
    }
}
