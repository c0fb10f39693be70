using System;
using System.Linq;
using System.Text.RegularExpressions;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Exceptions;

namespace GARVEREN.DataAccess.Implementation.Configurations
{
	internal sealed class ExcelObjectPropertyHeaderConfiguration<TObject> : IExcelObjectPropertyHeaderConfiguration
		where TObject : class, IExcelModuleObject
	{
		/// <summary>
		/// Only these placeholders are allowed in a header; any other {…} text is rejected during
		/// configuration.
		/// </summary>
		private readonly string[] validHeaderPlaceholders = new string[]{ "{index}", "{unit}" };

		public string? Header { get; private set; }
		public string HeaderWithoutPlaceholders
		{
			get
			{
				// Placeholders are stripped and trailing spaces trimmed: e.g. "Length {unit}"
				// becomes "Length".
				var newHeader = Header;
				if (this.WithPlaceholder)
				{
					foreach (var indexString in validHeaderPlaceholders)
					{
						newHeader = newHeader.Replace(indexString, "");
					}
				}

				return newHeader.TrimEnd();
			}
		}
		public bool WithPlaceholder { get; private set; }
		public Version? Version { get; private set; }

		private bool CheckHeader(string columnHeader)
		{
            return CheckHeader(columnHeader, true);
        }

		/// <summary>
		/// Periods are rejected only when allowPeriods is false; the one-argument overload always
		/// allows them.
		/// </summary>
		private bool CheckHeader(string columnHeader, bool allowPeriods)
		{
            if (columnHeader.Contains(".") && !allowPeriods)
				throw new StructuralAnalysisFormatException($"An error occurred while configuring {typeof(TObject).Name}.", new ArgumentException($"Column name '{columnHeader}' is illegal", nameof(columnHeader))); //Excel / FileHelper treats individual characters listed after a dot as different members(objects), resulting in the need to provide a subsequent column

			const string regexPattern = @"\{(.*?)\}";

			// Only the first {…} match is checked, so a second invalid placeholder in the same
			// header is not caught.
			var match = Regex.Match(columnHeader, regexPattern);
			if (match != null && match.Success) //Note: if there are no brackets or dots, this error is not thrown
			{
				if(!validHeaderPlaceholders.Contains(match.Value))
				{
					throw new StructuralAnalysisFormatException($"An error occurred while configuring {typeof(TObject).Name}.", new ArgumentException($"The column header contains '{match.Value}', which is a non-supported placeholder. Valid options are '{string.Join(", ", validHeaderPlaceholders)}'"));
				}
			}
			// The return value is true when the header contains a valid placeholder.
			return match.Success;
		}

		/// <summary>
		/// Set the properties' header name. Each object can by a unique header name linking it to the respective Excel column during import and export.
		/// If you wish to have index placeholders, the available ones for use in the header are: {index}.
		/// </summary>
		public ExcelObjectPropertyHeaderConfiguration<TObject> HasHeader(string header)
		{
			Guard.IsNotNullOrWhiteSpace(header, nameof(header));

			WithPlaceholder = CheckHeader(header);
			Header = header;

            return this;
		}

		public ExcelObjectPropertyHeaderConfiguration<TObject> HasVersion(Version version)
		{
			Guard.IsNotNull(version, nameof(version));
			// A header version must lie within the supported version range.
			Guard.IsInRange(version, ExcelConstants.SupportedGarverenVersions.First(), ExcelConstants.SupportedGarverenVersions.Last(), nameof(version));

            Version = version;
            return this;
		}
	}
}
