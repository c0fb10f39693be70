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
        /// Collects every invariant-culture resource whose key starts with the given key, so
        /// "Type_Value" also picks up variants like "Type_Value1". Prefix matching is ordinal and
        /// case-sensitive, and a key that is a prefix of another value's key also collects that
        /// value's entries.
        /// </summary>
        public IReadOnlyList<string> GetTranslations(string key)
        {
            Guard.IsNotNullOrWhiteSpace(key, nameof(key));

            List<string> result = new List<string>();
            // Loads the resource set if needed without falling back to parent cultures.
            var resourceSet = _resourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, false);
            foreach (DictionaryEntry entry in resourceSet)
            {
                if (entry.Key.ToString().StartsWith(key))
                {
                    result.Add(entry.Value.ToString());
                }
            }

            return result;
        }
    }
}
