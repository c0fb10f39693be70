/*
 * Looks up the display strings for enums in the ExcelEnumTranslations resources through a
 * ResourceManager created once per instance. GetString returns the single entry for an exact key.
 * GetTranslations scans the whole invariant-culture resource set for the key and its numbered
 * variants, so one enum value can have several accepted spellings. Both methods pass the key to
 * Guard.IsNotNullOrWhiteSpace first.
 */
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Resources;
using GARVEREN.DataAccess.Models.Resources;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.EnumMapping
{
    public sealed class ExcelEnumMapperTranslationLocator : IEnumMapperTranslationLocator
    {
        private readonly ResourceManager _resourceManager;

        public ExcelEnumMapperTranslationLocator()
        {
            _resourceManager = new ResourceManager(typeof(ExcelEnumTranslations));
        }

        public string GetString(string key)
        {
            Guard.IsNotNullOrWhiteSpace(key, nameof(key));

            return _resourceManager.GetString(key);
        }

        /// <summary>
        /// Collects the invariant-culture resource under the given key and its numbered variants, so
        /// "Type_Value" also picks up "Type_Value_1" but not "Type_ValueOther". Matching is ordinal
        /// and case-sensitive.
        /// </summary>
        public IReadOnlyList<string> GetTranslations(string key)
        {
            Guard.IsNotNullOrWhiteSpace(key, nameof(key));

            List<string> result = new List<string>();
            // Only the invariant-culture set is read, and parent cultures are not searched, so
            // translations held only in culture-specific resources are not collected.
            var resourceSet = _resourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, false);
            foreach (DictionaryEntry entry in resourceSet)
            {
                var entryKey = entry.Key.ToString();
                // The suffix after the underscore must parse as an int, so with key "Color_Red"
                // the entry "Color_Red_x" is skipped while "Color_Red_2" is kept.
                if (entryKey == key || (entryKey.StartsWith(key + "_") && int.TryParse(entryKey.Substring(key.Length + 1), out _)))
                {
                    result.Add(entry.Value.ToString());
                }
            }

            return result;
        }
    }
}
