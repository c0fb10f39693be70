/*
 * Translates the cross-section FormCode between two numbering schemes using one fixed table, and
 * supplies the 1.0.5 converter that applies it. Each table key maps to one or more codes.
 * Getv105FormCode picks the first code listed for a key, while Getv106FormCode searches the arrays
 * for a code and returns its key. The v105 converter sends both import and export downgrades
 * through DowngradeFormCodeFrom106, which keeps a code only for manufactured or combination
 * sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Implementation.Compatibility;
using GARVEREN.DataAccess.Models.Libraries;
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Implementation.Compatibility.Libraries
{
    public abstract class StructuralCrossSection_FormCode_BaseCompatibility : BaseExcelObjectPropertyCompatibility<ExcelStructuralCrossSection, int?>
    {
        public override string PropertyName
        {
            get { return "FormCode"; }
        }

        /// <summary>
        /// A code that is a key goes to the first entry of its array, so 14 gives 101 and 20 gives
        /// 129; null and codes that are not keys, such as 24, come back unchanged.
        /// </summary>
        protected int? Getv105FormCode(int? v106FormCode)
        {
            if(v106FormCode.HasValue && mappings.ContainsKey(v106FormCode.Value))
            {
                return mappings[v106FormCode.Value].First();
            }

            return v106FormCode;
        }

        /// <summary>
        /// Reverse lookup: 113 gives 16 and 124 gives 20. Null yields null, but a code found in no
        /// array yields 0 rather than the input; 14, for example, appears in no array and so gives
        /// 0.
        /// </summary>
        protected int? Getv106FormCode(int? v105FormCode)
        {
            if(!v105FormCode.HasValue)
            {
                return null;
            }

            // Order matters where a code appears under more than one key: the first key wins.
            foreach(var mapping in mappings)
            {
                if(mapping.Value.Contains(v105FormCode.Value))
                {
                    return mapping.Key;
                }
            }

            return 0;
        }

        /// <summary>
        /// Getv105FormCode returns the first element of each array, so reordering an array changes
        /// the downgraded code.
        /// </summary>
        private readonly Dictionary<int, int[]> mappings = new Dictionary<int, int[]>
        {
            { 1, new int[] { 1, 127, 128 } },
            { 2, new[] { 2 } },
            { 3, new[] { 3 } },
            { 4, new[] { 4, 111 } },
            { 5, new[] { 5, 112, 114, 117, 121, 122, 123 } },
            { 6, new[] { 6 } },
            { 7, new[] { 7 } },
            { 8, new[] { 8 } },
            { 9, new[] { 9 } },
            { 10, new[] { 10 } },
            { 11, new[] { 11 } },
            { 12, new[] { 12 } },
            { 13, new[] { 13 } },
            { 14, new[] { 101 } },
            { 15, new[] { 15 } },
            { 16, new[] { 102, 113 } },
            { 17, new[] { 118, 119, 120, 126 } },
            { 18, new[] { 115 } },
            { 19, new[] { 19 } },
            { 20, new[] { 129, 116, 124, 125 } },
            { 21, new[] { 21 } },
            { 22, new[] { 22 } },
            { 23, new[] { 23 } },
        };
    }

    internal sealed class StructuralCrossSection_FormCode_Compatibility_v105 : StructuralCrossSection_FormCode_BaseCompatibility
    {
        public StructuralCrossSection_FormCode_Compatibility_v105()
        {

        }
        public override string PropertyName
        {
            get { return "FormCode"; }
        }

        public override Version CompatibleWith
        {
            get { return new Version(1, 0, 5); }
        }

        /// <summary>
        /// With MaximumVersion, this converter covers files from the first supported version up to
        /// 1.0.5.
        /// </summary>
        public override Version MinimumVersion
        {
            get { return GARVEREN.DataAccess.Models.Infrastructure.ExcelConstants.SupportedGarverenVersions.First(); }
        }

        public override Version MaximumVersion
        {
            get { return new Version(1, 0, 5); }
        }

        /// <summary>
        /// The unboxing cast accepts a boxed int or null; any other boxed type throws
        /// InvalidCastException before the lookup runs.
        /// </summary>
        protected override int? ImportDowngrade(ExcelStructuralCrossSection instance, object value, ExcelSystemOfUnits unitSystem)
        {
            return DowngradeFormCodeFrom106(instance, (int?)value);
        }

        protected override int? ExportDowngrade(ExcelStructuralCrossSection instance, object value, ExcelSystemOfUnits unitSystem)
        {
            return DowngradeFormCodeFrom106(instance, (int?)value);
        }

        /// <summary>
        /// Any cross-section type other than Manufactured and Combination gets null whatever its
        /// incoming code; for those two types the table applies, so a Manufactured section with
        /// code 16 becomes 102.
        /// </summary>
        private int? DowngradeFormCodeFrom106(ExcelStructuralCrossSection instance, int? v106FormCode)
        {
            if (instance.CrossSectionType == ExcelCrossSectionType.Manufactured ||
                instance.CrossSectionType == ExcelCrossSectionType.Combination)
            {
                return Getv105FormCode(v106FormCode);
            }

            return null;
        }
    }
}
