/*
 * Walks two lists of model objects and reports, as text lines, where their readable public
 * properties differ. Objects are paired by type name plus unique name. Values are then compared
 * recursively by kind: quantities and doubles within a tolerance, DateTime to within a second,
 * simple values by Equals, sequences item by item, and anything else property by property. Each
 * difference starts with a path built from the key, property names and indices, such as
 * "ExcelStructuralCurveMember:B1.Nodes[1]".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Models.Extensions;
using GARVEREN.DataAccess.Models.Interfaces;
using UnitsNet;

namespace GARVEREN.Tests
{
    /// <summary>Lists the differences between the public properties of two object graphs.</summary>
    internal static class ModelComparer
    {
        /// <summary>
        /// Properties with these names are never compared, at any depth of the graph.
        /// </summary>
        private static readonly HashSet<string> Ignored = new HashSet<string> { "RowNumber", "ObjectGrouping", "ObjectIdentifier", "ObjectName", "ModuleVersion" };

        public static List<string> Differences(IEnumerable<IExcelModuleObject> expected, IEnumerable<IExcelModuleObject> actual)
        {
            var differences = new List<string>();
            var actualByKey = actual.ToLookup(Key);
            var seen = new Dictionary<string, int>();
            foreach (var item in expected)
            {
                // Objects without a name (results) are matched by their order among those of their kind.
                var index = seen.TryGetValue(Key(item), out var count) ? count : 0;
                // The dictionary counts how many expected objects with each key have been handled.
                // Two unnamed results of the same type both get the key
                // "ExcelResultInternalForce1D:", so the first expected one takes the first actual
                // one and the second takes the second.
                seen[Key(item)] = index + 1;
                var match = actualByKey[Key(item)].Skip(index).FirstOrDefault();
                // Actual objects that no expected object claims are not reported.
                if (match == null) differences.Add($"missing {Key(item)}");
                else Compare(item, match, Key(item), differences);
            }
            return differences;
        }

        /// <summary>
        /// An object without IExcelHasUniqueName, or with a null name, yields only the type name
        /// and a colon.
        /// </summary>
        private static string Key(IExcelModuleObject item) => item.GetType().Name + ":" + (item as IExcelHasUniqueName)?.Name;

        private static void Compare(object expected, object actual, string path, List<string> differences)
        {
            if (expected == null && actual == null) return;
            if (expected == null || actual == null)
            {
                differences.Add($"{path}: {expected ?? "null"} != {actual ?? "null"}");
                return;
            }
            // These values count as equal when UnitsNetEquals accepts them. Two doubles also count
            // as equal when they differ by less than 1e-6, while floats rely on UnitsNetEquals
            // alone.
            if (expected is IQuantity || expected is double || expected is float)
            {
                if (!expected.UnitsNetEquals(actual) && !(expected is double d && actual is double a && Math.Abs(d - a) < 1e-6))
                    differences.Add($"{path}: {expected} != {actual}");
                return;
            }
            if (expected is DateTime time && actual is DateTime other)
            {
                // DateTime values less than one second apart are treated as equal. Differences are
                // printed in round-trip "o" format.
                if (Math.Abs((time - other).TotalSeconds) >= 1) differences.Add($"{path}: {time:o} != {other:o}");
                return;
            }
            var type = expected.GetType();
            // This check runs before the IEnumerable branch, so a string is compared whole rather
            // than character by character.
            if (type.IsPrimitive || type.IsEnum || expected is Type || expected is string || expected is Guid || expected is Version || expected is DateTime || expected is decimal)
            {
                if (!expected.Equals(actual)) differences.Add($"{path}: {expected} != {actual}");
                return;
            }
            if (expected is IEnumerable expectedItems && actual is IEnumerable actualItems)
            {
                var left = expectedItems.Cast<object>().ToArray();
                var right = actualItems.Cast<object>().ToArray();
                // Sequences of unequal length report only their counts. Otherwise items are
                // compared in pairs by position.
                if (left.Length != right.Length) differences.Add($"{path}: {left.Length} items != {right.Length} items");
                else for (var i = 0; i < left.Length; i++) Compare(left[i], right[i], $"{path}[{i}]", differences);
                return;
            }
            // Indexers are skipped because GetValue would need index arguments.
            foreach (var property in type.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && !Ignored.Contains(p.Name)))
            {
                object left, right;
                try { left = property.GetValue(expected); right = property.GetValue(actual); }
                catch (Exception) { continue; }
                Compare(left, right, path + "." + property.Name, differences);
            }
        }
    }
}
