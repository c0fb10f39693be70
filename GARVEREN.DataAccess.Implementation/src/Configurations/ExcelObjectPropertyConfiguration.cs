using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Implementation.Compatibility;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Configuration;
using GARVEREN.Infrastructure.Exceptions;
using GARVEREN.Infrastructure.Extensions;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Configurations
{
	/// <summary>
	/// Fluent per-property column settings; every setter returns this so calls can be chained, and
	/// versions default to the owning object configuration's range.
	/// </summary>
	internal sealed class ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> : ObjectPropertyConfiguration<TObject, TValue, TConfiguration>, IExcelObjectPropertyConfiguration
		where TObject : class, IExcelModuleObject
		where TConfiguration : ExcelObjectConfiguration<TObject>
	{
		private readonly List<ExcelObjectPropertyHeaderConfiguration<TObject>> configuredHeaders = new List<ExcelObjectPropertyHeaderConfiguration<TObject>>();
		private bool isUnit;
		private ExcelObjectUnitPropertyConfiguration<TObject, TValue>? unitConfiguration;
		private Type readAsType;

		public char ReferencesSeparator { get; private set; } = ';';
		private bool export = true;
		private bool import = true;

		private IEnumerable<IExcelObjectPropertyCompatibility> compatibilities = new IExcelObjectPropertyCompatibility[0]; //Using a new, empty array here, so we dont need to make a exhaustive null-check later

		public ExcelObjectPropertyConfiguration(Expression<Func<TObject, TValue?>> propertyToConfigure, TConfiguration configuration)
			: base(propertyToConfigure, configuration)
		{
			// Default header is the property name split at case changes, registered for the latest
			// supported version; a later HasHeader for that version replaces it rather than adding
			// a second entry.
			HasHeader(StringExtensions.AddSpacesBetweenCases(propertyInfo.Name, true));
			// DateTime and DateTime? columns get an ISO date format by default; every other type
			// has no format until HasFormat is called.
			Format = ((propertyInfo.PropertyType == typeof(DateTime) || propertyInfo.PropertyType == typeof(DateTime?)) ? "yyyy-MM-dd" : null);
			// Values are read as the property's own type unless a unit configuration or
			// ShouldBeReadAs changes this.
			readAsType = propertyInfo.PropertyType;
			MinimumVersion = configuration.MinimumVersion;
			MaximumVersion = configuration.MaximumVersion;
		}

		#region IExcelObjectPropertyConfiguration implementation

		#region IVersioned

		public Version? MinimumVersion { get; private set; }
		public Version? MaximumVersion { get; private set; }

		/// <summary>
		/// Both bounds must fall within the supported versions and minimum must not exceed maximum,
		/// otherwise configuration fails.
		/// </summary>
		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> IsVersioned(Version minimum, Version maximum)
		{
			Guard.IsNotNull(minimum, nameof(minimum));
			Guard.IsNotNull(maximum, nameof(maximum));

			//Min is between first and last
			Guard.IsInRange(minimum, ExcelConstants.SupportedGarverenVersions.First(), ExcelConstants.SupportedGarverenVersions.Last(), nameof(minimum));

			//Max is between first and last
			Guard.IsInRange(maximum, ExcelConstants.SupportedGarverenVersions.First(), ExcelConstants.SupportedGarverenVersions.Last(), nameof(maximum));

			if (minimum > maximum)
			{
				throw new StructuralAnalysisFormatException($"There was an issue configuring {this}", new FluentConfigurationException($"The minimum compatibility version must be less than or equal to the maximum compatibility version."));
			}

			MinimumVersion = minimum;
			MaximumVersion = maximum;
			return this;
		}

		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> IsVersionedFrom(Version minimumVersion)
		{
			// Keeps the current maximum, so the same range checks apply to the new minimum.
			return IsVersioned(minimumVersion, MaximumVersion);
		}

		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> IsVersionedTo(Version maximumVersion)
		{
			return IsVersioned(MinimumVersion, maximumVersion);
		}

		void IExcelObjectPropertyConfiguration.IsVersionedFrom(Version minimumVersion) => IsVersionedFrom(minimumVersion);
		void IExcelObjectPropertyConfiguration.IsVersionedTo(Version maximumVersion) => IsVersionedTo(maximumVersion);

		#endregion

		#region IExcelObjectPropertyHeader

		public override string ToString()
		{
			return "PropertyConfiguration for " + propertyInfo.Name + " (" + propertyInfo.PropertyType.Name + ") on " + propertyInfo.DeclaringType.Name;
		}

		/// <summary>
		/// At most one header exists per version: SingleOrDefault updates an existing entry in
		/// place, so the list must never hold two entries with the same version.
		/// </summary>
		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasHeader(string header, Version version)
		{
			var current = configuredHeaders.SingleOrDefault(x => x.Version == version);

			var headerConfig = current ?? new ExcelObjectPropertyHeaderConfiguration<TObject>(); //update or create new
			headerConfig.HasHeader(header).HasVersion(version);

			if (current == null)
			{
				//Insert configured at correct placement
				var index = configuredHeaders.FindIndex(x => x.Version > headerConfig.Version);
				// Keeps the list sorted by ascending version: a new entry goes before the first
				// higher version. When no higher version exists, FindIndex gives -1 and the entry
				// is inserted at the front instead.
				configuredHeaders.Insert(index >= 0 ? index : 0, headerConfig);
			}

			return this;
		}

		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasHeader(string header)
		{
			return HasHeader(header, ExcelConstants.SupportedGarverenVersions.Last());
		}

		public string GetHeader()
		{
			return GetHeader(ExcelSystemOfUnits.Metric);
		}

		public string GetHeader(ExcelSystemOfUnits unit)
		{
			return GetHeader(unit, ExcelConstants.SupportedGarverenVersions.Last());
		}

		public string GetHeader(ExcelSystemOfUnits unit, Version compatibilityVersion)
		{
			Guard.IsDefined(unit, nameof(unit));

			var headerConfig = GetHeaderConfiguration(compatibilityVersion); //ensure we return the right one

			// The {unit} placeholder is only filled for unit properties; otherwise the raw header,
			// placeholder included, is returned.
			if (this.isUnit && headerConfig.Header.Contains("{unit}"))
			{
				return headerConfig.Header.Replace("{unit}", this.unitConfiguration.GetHeaderForUnit(unit));
			}

			return headerConfig.Header;
		}

		public IExcelObjectPropertyHeaderConfiguration GetHeaderConfiguration(Version compatibilityVersion)
		{
			var lastGarverenVersion = ExcelConstants.SupportedGarverenVersions.Last();
			// A null or newer-than-supported target falls back to the latest supported version.
			if (compatibilityVersion == null || compatibilityVersion > lastGarverenVersion)
			{
				compatibilityVersion = lastGarverenVersion;
			}
			// Relies on ascending order, so the first match is the lowest configured version at or
			// above the target. With no such header the result is null.
			return configuredHeaders.FirstOrDefault(x => x.Version >= compatibilityVersion); //E.g. target version is 2.0 -> retrieve the header for 2.0: if there is no configured for header 2.0 specifically, retrieve the closest configured higher version (e.g. 3.0; falling back to lower versions is not allowed)
		}

		public IReadOnlyList<IExcelObjectPropertyHeaderConfiguration> GetHeaderConfigurations()
		{
			return configuredHeaders;
		}
		#endregion

		#region IExcelObjectPropertyFormat

		public string? Format { get; private set; }

		/// <summary>
		/// Get it right and specify the input on how Excel needs to format the cell.
		/// </summary>
		/// <param name="format">
		/// Formats can be found at Microsoft Support
		/// <see href="https://support.office.com/en-us/article/number-format-codes-5026bbd6-04bc-48cd-bf33-80f18b4eae68" />
		/// </param>
		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasFormat(string format)
		{
			this.Format = format;
			return this;
		}

		#endregion

		#region IExcelObjectPropertyUnit

		public bool IsUnit
		{
			get { return isUnit; }
		}

		/// <summary>
		/// Adapter for converters that ignore the instance: copies the delegates, header units and
		/// flags into the instance-aware configuration, then runs the same validation.
		/// </summary>
		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasUnitConfiguration(Action<ExcelObjectUnitPropertyConfiguration<TValue>> config)
		{
			Action<ExcelObjectUnitPropertyConfiguration<TObject, TValue>> input =
				(input) =>
				{
					var configuration = new ExcelObjectUnitPropertyConfiguration<TValue>();
					config(configuration);

					input.metricSet = configuration.metricSet;
					input.metricGet = configuration.metricGet;
					input.metricHeaderUnit = configuration.metricHeaderUnit;

					input.imperialSet = configuration.imperialSet;
					input.imperialGet = configuration.imperialGet;
					input.imperialHeaderUnit = configuration.imperialHeaderUnit;

					input.IsMetricConfigured = configuration.IsMetricConfigured;
					input.IsImperialConfigured = configuration.IsImperialConfigured;
				};

			return HasUnitConfiguration(input);
		}

		/// <summary>
		/// Both metric and imperial must be configured, or this throws. Setting a unit
		/// configuration also switches the read type to double, so a manual ShouldBeReadAs placed
		/// before this call is overwritten.
		/// </summary>
		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasUnitConfiguration(Action<ExcelObjectUnitPropertyConfiguration<TObject, TValue?>> config)
		{
			unitConfiguration = new ExcelObjectUnitPropertyConfiguration<TObject, TValue?>();
			config(unitConfiguration);

			if (unitConfiguration.IsMetricConfigured == false)
			{
				throw new StructuralAnalysisFormatException("HasMetricUnit configuration is missing for property '" + PropertyName + "' on type '" + objectConfiguration.ConfiguredType.Name + "'");
			}
			if (unitConfiguration.IsImperialConfigured == false)
			{
				throw new StructuralAnalysisFormatException("HasImperialUnit configuration is missing for property '" + PropertyName + "' on type '" + objectConfiguration.ConfiguredType.Name + "'");
			}

			this.isUnit = true;

			var typeIsNullable = (Nullable.GetUnderlyingType(typeof(TValue)) != null);
			var typeIsArray = typeof(TValue).IsArray;
			if (typeIsNullable)
			{
				// Keeps nullability and array shape: e.g. a nullable quantity is read as double?,
				// an array as double[].
				readAsType = (typeIsArray ? typeof(double?[]) : typeof(double?));
			}
			else
			{
				readAsType = (typeIsArray ? typeof(double[]) : typeof(double));
			}

			return this;
		}

		#endregion

		#region IExcelObjectPropertyReference

		public Type RefersTo { get; private set; }
		public ReferencesMode ReferenceMode { get; private set; }

		/// <summary>
		/// Allows the property to have references, by name, to other objects. E.g. in Element a name of a Connection object can be given and resolved during import and object resolution so that you obtain the reference to the Connection object, rather than just the reference by name.
		/// </summary>
		/// <param name="refersTo">The type of object which it can reference.</param>
		/// <param name="separator">Separator used when property has multiple references, default = ';'.</param>
		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasReferenceTo(Type refersTo, ReferencesMode? mode = null, char separator = ';')
		{
			// Reference by name works only on string or string[] properties; the separator splits
			// multiple names in one cell.
			if (PropertyType != typeof(string) && PropertyType != typeof(string[]))
			{
				throw new InvalidOperationException("Only properties of type 'string' or 'string[]' are allowed to have a reference to another type (reference by name)");
			}

			RefersTo = refersTo;
			// Without a mode, the property's type says it: a name array holds several references.
			ReferenceMode = mode ?? (PropertyType == typeof(string[]) ? ReferencesMode.Multiple : ReferencesMode.Single);
			ReferencesSeparator = separator;
			return this;
		}

		#endregion

		#region IExcelObjectPropertyColumnOrder

		public int Order { get; private set; }

		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasOrder(int columnOrder)
		{
			Order = columnOrder;
			return this;
		}

		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasOrder(Enum columnOrder) => HasOrder(Convert.ToInt32(columnOrder));

		#endregion

		#region IExcelObjectPropertyVariable

		public bool IsVariableColumn { get; private set; }
		public bool IsVariableMasterColumn { get; private set; }

		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> IsVariable(bool isVariableColumn, bool isMaster = false)
		{
			IsVariableColumn = isVariableColumn;
			IsVariableMasterColumn = isMaster;
			return this;
		}

		#endregion

		#region IExcelObjectPropertyExport
		public bool Export
		{
			get { return export; }
		}

		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> ShouldExport(bool shouldExport)
		{
			export = shouldExport;
			return this;
		}
		#endregion

		#region IExcelObjectPropertyImport
		public bool Import
		{
			get { return import; }
		}

		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> ShouldImport(bool shouldImport)
		{
			import = shouldImport;
			return this;
		}
		#endregion

		#region IExcelObjectPropertyReadAs

		public Type ReadAsType
		{
			get { return readAsType; }
		}

		/// <summary>
		/// Sets the type of which the TValue value of this property will be read as. E.g. it could be bool read as string or int. 
		/// Can only be across simple types, e.g. int and string etc, not between classes or non-simple objects/
		/// Note that you may still need to setup additional configuration (e.g. a value converter), to convert the underlying read value to a format parsable for the type of the property itself.
		/// </summary>
		/// <param name="type">The type of which the value should be read as before being put into the TValue of this property itself</param>
		/// <returns>The ReadAs configuration.</returns>
		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> ShouldBeReadAs(Type type)
		{
			this.readAsType = type;
			return this;
		}
		#endregion

		#region IExcelObjectPropertyCompatibility

		public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasCompatibilities(IEnumerable<IExcelObjectPropertyCompatibility> compatibilities)
		{
			Guard.IsNotNull(compatibilities, nameof(compatibilities));
			// Requires at least one entry; the default empty array means no conversions without
			// needing null checks.
			Guard.HasAtLeastNElements(compatibilities, 1, nameof(compatibilities));
			this.compatibilities = compatibilities;
			return this;
		}
		#endregion

		#region IExcelObjectPropertyAccess
		/// <summary>
		/// On export, compatibilities run on the raw property value first, and only then is it
		/// converted to the chosen unit system. The compatibility output must therefore still be a
		/// TValue, or the cast throws.
		/// </summary>
		public object GetPropertyValue(object instance, ExcelSystemOfUnits unit, Version sourceVersion, Version targetVersion)
		{
			Guard.IsNotNull(instance, nameof(instance));
			Guard.IsOfType<TObject>(instance, nameof(instance));
			Guard.IsDefined(unit, nameof(unit));

			var input = base.GetPropertyValue(instance);

			var comps = GetCompatibilities(sourceVersion, targetVersion);
			if (comps.Any())
			{
				input = ApplyCompatibilities(comps, instance, input, unit, false, sourceVersion);
			}

			if (this.isUnit == true)
			{
				var unitvalue = (TValue)input;
				input = unitConfiguration.GetValueFromUnit((TObject)instance, unitvalue, unit);
			}

			return input;
		}

		/// <summary>
		/// On import, compatibilities run before unit conversion. Null values and values that are
		/// already a quantity are stored as they are.
		/// </summary>
		public void SetPropertyValue(object instance, object value, ExcelSystemOfUnits unit, Version sourceVersion, Version targetVersion)
		{
			Guard.IsNotNull(instance, nameof(instance));
			Guard.IsOfType<TObject>(instance, nameof(instance));
			Guard.IsDefined(unit, nameof(unit));

			var input = value;

			var comps = GetCompatibilities(sourceVersion, targetVersion);
			if (comps.Any())
			{
				input = ApplyCompatibilities(comps, instance, input, unit, true, sourceVersion);
			}

			if (isUnit == true && input != null && !(input is IQuantity))
			{
				input = unitConfiguration.CreateUnitFromValue((TObject)instance, input, unit);
			}

			base.SetPropertyValue(instance, input);
		}

		#endregion

		#region helpers
		/// <summary>
		/// Equal versions need no conversions. Exporting to an older version applies steps from the
		/// newest downwards; importing from an older version applies them from the oldest upwards.
		/// </summary>
		private IReadOnlyList<IExcelObjectPropertyCompatibility> GetCompatibilities(Version source, Version target)
		{
			//if exporting
			if (source > target)
			{
				return compatibilities.Where(x => x.IsCompatibilityFor(source, target)).OrderByDescending(x => x.CompatibleWith).ToArray(); //start with compatibility closest to source version
			}
			//if importing
			else if (source < target)
			{
				return compatibilities.Where(x => x.IsCompatibilityFor(source, target)).OrderBy(x => x.CompatibleWith).ToArray();
			}

			return Array.Empty<IExcelObjectPropertyCompatibility>();
		}

		/// <summary>
		/// Each step gets the previous step's output, so the order from GetCompatibilities matters.
		/// </summary>
		private object ApplyCompatibilities(IReadOnlyList<IExcelObjectPropertyCompatibility> compatibilities, object instance, object? value, ExcelSystemOfUnits units, bool isImport, Version version)
		{
			foreach (var compatibility in compatibilities)
			{
				value = isImport ?
					compatibility.EnsureImportCompatibility(instance, value, units, version) :
					compatibility.EnsureExportCompatibility(instance, value, units, version);
			}
			return value;
		}
		#endregion
		#endregion
	}
}
