/*
 * Looks up property conversions by object type and property name, either the one for a given
 * version or all of them.
 */
using System;
using System.Collections.Generic;

namespace GARVEREN.DataAccess.Implementation.Compatibility
{
    internal interface IExcelObjectPropertyCompatibilityResolver
    {
        IExcelObjectPropertyCompatibility ResolveSpecific(Type objectType, string propertyName, Version compatibilityVersion);

        IEnumerable<IExcelObjectPropertyCompatibility> ResolveAll(Type objectType, string propertyName);
    }
}
