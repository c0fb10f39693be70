/*
 * Describes how one configured object property is found among worksheet columns. It keeps the
 * property configuration, a sort order taken from it, and the columns later attached to it.
 * IsHeaderMatch lowercases the cell text and tests it first against the header for the given
 * compatibility version. If that fails and more than one header configuration exists, it tests
 * each configuration in turn. It returns the first configuration that matches, or null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Information
{
    [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
    internal class PropertyInformation : IPropertyInformation
    {
        public PropertyInformation(IExcelObjectPropertyConfiguration configuration)
        {
            Configuration = Guard.IsNotNull(configuration, nameof(configuration));
            Columns = new List<IColumnInformation>();
            Order = configuration.Order;
        }

        public int Order { get; set; }
        public IExcelObjectPropertyConfiguration Configuration { get; }
        public List<IColumnInformation> Columns { get; set; }

        public virtual IExcelObjectPropertyHeaderConfiguration IsHeaderMatch(string input, Version compatibilityVersion)
        {
            // Both sides are lowercased with the invariant culture, so header matching ignores
            // case.
            var testAgainst = input.ToLowerInvariant();

            var headerConfiguration = Configuration.GetHeaderConfiguration(compatibilityVersion);
            var matchFound = MatchHeader(testAgainst, headerConfiguration);
            if (!matchFound && Configuration.GetHeaderConfigurations().Count > 1)
            {
                // The loop tests every configuration, which can include the one already tried for
                // the version.
                foreach (var headerConfig in Configuration.GetHeaderConfigurations())
                {
                    headerConfiguration = headerConfig;

                    matchFound = MatchHeader(testAgainst, headerConfiguration);
                    if (matchFound)
                    {
                        break;
                    }
                }
            }

            if (!matchFound)
            {
                return null;
            }

            return headerConfiguration;
        }

        private bool MatchHeader(string testAgainst, IExcelObjectPropertyHeaderConfiguration headerConfiguration)
        {
            var expected = headerConfiguration.Header.ToLowerInvariant();
            if (headerConfiguration.WithPlaceholder)
            {
                // Headers marked WithPlaceholder must contain '{'. Only the text before it is
                // compared, so header "Load {n}" becomes "load". Input "load 3" is cut to "load"
                // and matches. Input "load" is too short to cut and still matches. Input "loads 3"
                // is cut to "loads" and does not match.
                var startIndexOfPlaceholder = expected.IndexOf('{');
                expected = expected.Substring(0, startIndexOfPlaceholder).TrimEnd();
                if (testAgainst.Length - 1 >= startIndexOfPlaceholder)
                {
                    testAgainst = testAgainst.Substring(0, startIndexOfPlaceholder).TrimEnd();
                }
            }

            return testAgainst == expected;
        }

        /// <summary>
        /// Values are read as ReadAsType, which can differ from Configuration.PropertyType shown by
        /// ToString.
        /// </summary>
        public virtual Type PropertyType => Configuration.ReadAsType;

        public override string ToString()
        {
            return $"PropertyInformation for '{Configuration.PropertyName}' (= {Configuration.PropertyType.Name})";
        }
    }
}
