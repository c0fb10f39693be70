/*
 * Property information for headers that vary, such as numbered column series. A header matches
 * when the lowercased cell text starts with a header's HeaderWithoutPlaceholders. The last
 * successful match is remembered and exposed through StrippedHeader. PropertyType is the element
 * type of the configured ReadAsType, because one column supplies a single element.
 */
using System;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Information
{
    internal sealed class VariablePropertyInformation : PropertyInformation
    {
        private IExcelObjectPropertyHeaderConfiguration matchedHeader;

        public VariablePropertyInformation(IExcelObjectPropertyConfiguration configuration, Version compatibilityVersion) : base(configuration)
        {
            // Starts from the header for the given version, so StrippedHeader has a value before
            // any successful IsHeaderMatch.
            matchedHeader = configuration.GetHeaderConfiguration(compatibilityVersion);
            // For an array type such as int[], this gives int. For a non-array type,
            // GetElementType returns null.
            PropertyType = configuration.ReadAsType.GetElementType();
        }

        public string StrippedHeader => matchedHeader?.HeaderWithoutPlaceholders;

        public override IExcelObjectPropertyHeaderConfiguration IsHeaderMatch(string input, Version compatibilityVersion)
        {
            var testAgainst = input.ToLowerInvariant();

            var headerConfiguration = Configuration.GetHeaderConfiguration(compatibilityVersion);
            var matchFound = MatchHeader(testAgainst, headerConfiguration);
            if (!matchFound && Configuration.GetHeaderConfigurations().Count > 1)
            {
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

            if (matchFound)
            {
                // Only a successful match replaces the remembered header; a failed test leaves the
                // previous one in place.
                matchedHeader = headerConfiguration;
                return headerConfiguration;
            }

            return null;
        }

        private bool MatchHeader(string input, IExcelObjectPropertyHeaderConfiguration headerConfig)
        {
            // A pure prefix test: "Load" matches "load case 1", and also "loader".
            return input.StartsWith(headerConfig.HeaderWithoutPlaceholders.ToLowerInvariant()); 
        }

        public override Type PropertyType { get; }
    }
}
