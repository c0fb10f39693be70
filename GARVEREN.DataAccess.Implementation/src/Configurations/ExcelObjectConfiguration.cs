using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Configuration;
using GARVEREN.Infrastructure.Exceptions;
using GARVEREN.Infrastructure.Extensions;
using System;
using System.Linq;
using System.Linq.Expressions;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Configurations
{
	/// <summary>
	/// Provides a basis for configurations for GARVEREN objects containing extra configuration items for Excel exports and imports.
	/// </summary>
	/// <typeparam name="TObject">The type of the object.</typeparam>
	/// <seealso cref="ObjectConfiguration{IExcelObjectPropertyConfiguration}" />
	/// <seealso cref="IExcelObjectConfiguration" />
	internal abstract class ExcelObjectConfiguration<TObject> : ObjectConfiguration<IExcelObjectPropertyConfiguration>, IExcelObjectConfiguration where TObject : class, IExcelModuleObject
	{
		/// <summary>
		/// Gets the name of the Excel worksheet the object should be exported to which defaults to the name of the object itself.
		/// </summary>
		/// <value>The name of the Excel worksheet the object should be exported to.</value>
		public String Worksheet { get; private set; } = typeof(TObject).GetTypeNameWithoutGenerics().Substring(5);

		/// <summary>
		/// Gets the order in which the final Excel worksheet should be generated which defaults to the order of the object itself.
		/// </summary>
		/// <value>The order in which the final Excel worksheet should be generated.</value>
		public Int32 WorksheetOrder { get; private set; } = Enum.GetNames(typeof(ExcelWorksheetEnum)).Any(x => x == typeof(TObject).GetTypeNameWithoutGenerics()) ? (Int32)Enum.Parse(typeof(ExcelWorksheetEnum), typeof(TObject).GetTypeNameWithoutGenerics()) : -1;

		/// <summary>
		/// Gets the type of the worksheet the object should be exported to which defaults to vertical.
		/// </summary>
		/// <value>The type of the worksheet the object should be exported to.</value>
		public ExcelWorksheetType WorksheetType { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this <see cref="IExcelObjectConfiguration" /> should be exported which defaults to true.
		/// </summary>
		/// <value><c>true</c> if this <see cref="IExcelObjectConfiguration" /> should be exported; otherwise, <c>false</c>.</value>
		public Boolean Export { get; private set; } = true;

		/// <summary>
		/// Gets a value indicating whether this <see cref="IExcelObjectConfiguration" /> should be imported which defaults to true.
		/// </summary>
		/// <value><c>true</c> if this <see cref="IExcelObjectConfiguration" /> should be imported; otherwise, <c>false</c>.</value>
		public Boolean Import { get; private set; } = true;

		/// <summary>
		/// Gets the minimum version the object  can be exported to/imported from which defaults to the minimum supported version.
		/// </summary>
		/// <value>The minimum version the object can to be exported to/imported from.</value>
		public Version MinimumVersion { get; private set; } = ExcelConstants.SupportedGarverenVersions.First();

		/// <summary>
		/// Gets the maximum version the object can be exported to/imported from which defaults to the maximium supported version.
		/// </summary>
		/// <value>The maximum version the object can to be exported to/imported from.</value>
		public Version MaximumVersion { get; private set; } = ExcelConstants.SupportedGarverenVersions.Last();

		/// <summary>
		/// The object type is passed to the base configuration. Worksheet is set by an initializer
		/// that drops the first five characters of the generic-free type name, so the type name is
		/// expected to be longer than five characters.
		/// </summary>
		protected ExcelObjectConfiguration() : base(typeof(TObject)) { }

		/// <summary>
		/// Hases the Excel worksheet name.
		/// </summary>
		/// <param name="worksheetName">The name of the worksheet.</param>
		/// <exception cref="NullReferenceException">Thrown when attempting to configure a <paramref name="worksheetName"/> that is null.</exception>
		/// <exception cref="ArgumentException">Thrown when attempting to configure a <paramref name="worksheetName"/> that is empty.</exception>
		/// <exception cref="ArgumentException">Thrown when attempting to configure a <paramref name="worksheetName"/> that is whitespace.</exception>
		public void HasWorksheetName(String worksheetName) => Worksheet = Guard.IsNotNullOrWhiteSpace(worksheetName, nameof(worksheetName));

		/// <summary>
		/// Hases the Excel worksheet order.
		/// </summary>
		/// <param name="order">The order.</param>
		/// <exception cref="InvalidEnumArgumentException">Thrown when attempting to configure a <paramref name="order"/> that is not a valid <see cref="ExcelWorksheetEnum"/>.</exception>
		public void HasWorksheetOrder(ExcelWorksheetEnum order) => WorksheetOrder = (Int32)Guard.IsDefined(order, nameof(order));

		/// <summary>
		/// Hases the Excel worksheet type.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <exception cref="InvalidEnumArgumentException">Thrown when attempting to configure a <paramref name="type" /> that is not a valid <see cref="ExcelWorksheetType" />.</exception>
		public void HasWorksheetType(ExcelWorksheetType type) => WorksheetType = Guard.IsDefined(type, nameof(type));

		/// <summary>
		/// Indicate whether this <see cref="IExcelObjectConfiguration" /> should be exported.
		/// </summary>
		/// <param name="shouldExport">flag to indicate whether this <see cref="IExcelObjectConfiguration" /> should be exported.</param>
		public void ShouldExport(Boolean shouldExport) => Export = shouldExport;

		/// <summary>
		/// Indicate whether this <see cref="IExcelObjectConfiguration" /> should be imported.
		/// </summary>
		/// <param name="shouldImport">flag to indicate whether this <see cref="IExcelObjectConfiguration" /> should be imported.</param>
		public void ShouldImport(Boolean shouldImport) => Import = shouldImport;

		/// <summary>
		/// Indicate the GARVEREN versions the object is compatible with.
		/// </summary>
		/// <param name="minimum">The minimum GARVEREN version the object is compatible with.</param>
		/// <param name="maximum">The maximum GARVEREN version the object is compatible with.</param>
		/// <exception cref="ArgumentNullException">Thrown when attempting to configure compatibility with a <paramref name="minimum" /> that is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when attempting to configure compatibility with a <paramref name="minimum" /> that is not supported by this library.</exception>
		/// <exception cref="ArgumentNullException">Thrown when attempting to configure compatibility with a <paramref name="maximum" /> that is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when attempting to configure compatibility with a <paramref name="maximum" /> that is not supported by this library.</exception>
		/// <exception cref="StructuralAnalysisFormatException">Thrown when attempting to configure compatibility such that the minimum GARVEREN version is greater than the maximum GARVEREN version.</exception>
		public void IsVersioned(Version minimum, Version maximum)
		{
			// Null checks come before the range checks, so a null version is reported as a null
			// argument and never reaches a comparison.
			Guard.IsNotNull(minimum, nameof(minimum));
			Guard.IsNotNull(maximum, nameof(maximum));
			// Both bounds must lie within the first and last entries of
			// ExcelConstants.SupportedGarverenVersions, so that list is expected to be ordered from
			// oldest to newest.
			Guard.IsInRange(minimum, ExcelConstants.SupportedGarverenVersions.First(), ExcelConstants.SupportedGarverenVersions.Last(), nameof(minimum));
			Guard.IsInRange(maximum, ExcelConstants.SupportedGarverenVersions.First(), ExcelConstants.SupportedGarverenVersions.Last(), nameof(maximum));

			// Equal bounds are accepted and pin the object to a single version; only an inverted
			// range is rejected.
			if (minimum > maximum)
			{
				// The range is validated as a whole before either bound is stored, so a failed
				// call leaves the previous MinimumVersion and MaximumVersion unchanged.
				throw new StructuralAnalysisFormatException($"There was an issue configuring {this}",
					new FluentConfigurationException("The minimum compatibility version must be less than or equal to the maximum compatibility version."));
			}
			// Both bounds are assigned together because IsVersionedFrom and IsVersionedTo route
			// through here with the other bound passed back in unchanged.
			this.MinimumVersion = minimum;
			this.MaximumVersion = maximum;

			// Properties that were already configured are narrowed to fit inside the object's new
			// range. A property whose range is already inside it keeps its own bounds, and
			// properties are never widened. For example, an object set to 1.0–2.0 with a property
			// at 0.9–2.1 leaves the property at 1.0–2.0.
			foreach (var property in Properties)
			{
				// Narrowing happens only for properties present at the time of this call, so
				// properties added afterwards do not inherit the object's range from here.
				if (property.MinimumVersion < minimum) property.IsVersionedFrom(minimum);
				if (property.MaximumVersion > maximum) property.IsVersionedTo(maximum);
			}
		}

		/// <summary>
		/// Indicate the minimum version the object  can be exported to/imported from.
		/// </summary>
		/// <param name="minimum">The minimum version the object can to be exported to/imported from.</param>
		/// <exception cref="ArgumentNullException">Thrown when attempting to configure compatibility with a <paramref name="minimum" /> that is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when attempting to configure compatibility with a <paramref name="minimum" /> that is not supported by this library.</exception>
		/// <exception cref="StructuralAnalysisFormatException">Thrown when attempting to configure compatibility such that the minimum GARVEREN version is greater than the current maximum GARVEREN version.</exception>
		public void IsVersionedFrom(Version minimum) => this.IsVersioned(minimum, this.MaximumVersion);

		/// <summary>
		/// Indicate the maximum version the object  can be exported to/imported from.
		/// </summary>
		/// <param name="maximum">The maximum version the object can be exported to/imported from.</param>
		/// <exception cref="ArgumentNullException">Thrown when attempting to configure compatibility with a <paramref name="maximum" /> that is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when attempting to configure compatibility with a <paramref name="maximum" /> that is not supported by this library.</exception>
		/// <exception cref="StructuralAnalysisFormatException">Thrown when attempting to configure compatibility such that the current minimum GARVEREN version is greater than the maximum GARVEREN version.</exception>
		public void IsVersionedTo(Version maximum) => this.IsVersioned(this.MinimumVersion, maximum);

		/// <summary>
		/// Configure a property on the object.
		/// </summary>
		/// <typeparam name="TValue">The type of the property being configured.</typeparam>
		/// <param name="propertyToConfigure">The property to be configured.</param>
		/// <exception cref="ArgumentNullException">Thrown when attempting to configure property that is null.</exception>
		/// <exception cref="ArgumentException">Thrown when attempting to configure a property that is not of valid type <see cref="Expression{TDelegate}" /> with <see cref="Func{T, TResult}" /> and will be converted so model property can be found.</exception>
		/// <exception cref="ArgumentException">Thrown when attempting to configure a property that does exist on the object.</exception>
		/// <exception cref="ArgumentException">Thrown when attempting to configure a property that does have a setter or getter or is protected.</exception>
		/// <exception cref="ArgumentException">Thrown when attempting to configure a property that is already configurable but its type coercion would change.</exception>
		/// <returns>The property configuration.</returns>
		public ExcelObjectPropertyConfiguration<TObject, TValue, ExcelObjectConfiguration<TObject>> Property<TValue>(Expression<Func<TObject, TValue>> propertyToConfigure)
		{
			// A new configuration is always built first because it is the value that equality
			// against the existing entries is checked with.
			var config = new ExcelObjectPropertyConfiguration<TObject, TValue, ExcelObjectConfiguration<TObject>>(propertyToConfigure, this);
			// SingleOrDefault throws if more than one stored configuration matches. The rule
			// relied on is that at most one entry per property is ever added, which this method
			// keeps by adding only when no match is found.
			var duplicate = (ExcelObjectPropertyConfiguration<TObject, TValue, ExcelObjectConfiguration<TObject>>)ConfiguredProperties.SingleOrDefault(x => x.Equals(config));

			// When the property was configured before, the earlier instance is returned and the
			// freshly built one is discarded, so repeated calls keep building onto the same
			// configuration.
			if (duplicate is null)
			{
				ConfiguredProperties.Add(config);
				return config;
			}

			return duplicate;
		}

		/// <summary>
		/// Nullable lengths map null to an empty cell value and back to null in both unit systems,
		/// so a missing value never becomes zero.
		/// </summary>
		protected void ConfigureLengthUnitWithMetersAndFeet(ExcelObjectUnitPropertyConfiguration<Length?> unitConfig)
		{
			// The metric column is written and read in meters and the header suffix is "[m]". The
			// reader casts to Double after the null check, so a non-null cell value must already
			// be numeric.
			unitConfig.HasMetricUnit(unit => unit.HasValue ? (Double?)unit.Value.Meters : null, value => value is { } ? Length.FromMeters((Double)value) : (Length?)null, "[m]");
			unitConfig.HasImperialUnit(unit => unit.HasValue ? (Double?)unit.Value.Feet : null, value => value is { } ? Length.FromFeet((Double)value) : (Length?)null, "[ft]");
		}

		/// <summary>
		/// Non-nullable lengths have no null path, so the import delegate's cast to Double fails on
		/// an empty value instead of yielding null.
		/// </summary>
		protected void ConfigureLengthUnitWithMetersAndFeet(ExcelObjectUnitPropertyConfiguration<Length> unitConfig)
		{
			unitConfig.HasMetricUnit(unit => unit.Meters, value => Length.FromMeters((Double)value), "[m]");
			unitConfig.HasImperialUnit(unit => unit.Feet, value => Length.FromFeet((Double)value), "[ft]");
		}

		/// <summary>
		/// Forces are given in kilonewtons for metric and kilopounds-force for imperial, and null
		/// passes through unchanged in both directions.
		/// </summary>
		protected void ConfigureForceUnitWithKilonewtonsAndKilopoundsForce(ExcelObjectUnitPropertyConfiguration<Force?> unitConfig)
		{
			unitConfig.HasMetricUnit(unit => unit.HasValue ? (Double?)unit.Value.Kilonewtons : null, value => value is { } ? Force.FromKilonewtons((Double)value) : (Force?)null, "[kN]");
			// The imperial header "[k]" stands for kilopounds-force, matching KilopoundsForce on
			// the Force value.
			unitConfig.HasImperialUnit(unit => unit.HasValue ? (Double?)unit.Value.KilopoundsForce : null, value => value is { } ? Force.FromKilopoundsForce((Double)value) : (Force?)null, "[k]");
		}

		/// <summary>
		/// Torques are given in kilonewton meters for metric and kilopound-force feet for imperial,
		/// and null passes through unchanged.
		/// </summary>
		protected void ConfigureTorqueUnitWithKilonewtonMetersAndKilopoundForceFeet(ExcelObjectUnitPropertyConfiguration<Torque?> unitConfig)
		{
			unitConfig.HasMetricUnit(unit => unit.HasValue ? (Double?)unit.Value.KilonewtonMeters : null, value => value is { } ? Torque.FromKilonewtonMeters((Double)value) : (Torque?)null, "[kNm]");
			unitConfig.HasImperialUnit(unit => unit.HasValue ? (Double?)unit.Value.KilopoundForceFeet : null, value => value is { } ? Torque.FromKilopoundForceFeet((Double)value) : (Torque?)null, "[k-ft]");
		}

		/// <summary>
		/// Distributed forces are given in kilonewtons per meter for metric and kilopounds-force
		/// per foot for imperial, and null passes through unchanged.
		/// </summary>
		protected void ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot(ExcelObjectUnitPropertyConfiguration<ForcePerLength?> unitConfig)
		{
			unitConfig.HasMetricUnit(unit => unit.HasValue ? (Double?)unit.Value.KilonewtonsPerMeter : null, value => value is { } ? ForcePerLength.FromKilonewtonsPerMeter((Double)value) : (ForcePerLength?)null, "[kN/m]");
			unitConfig.HasImperialUnit(unit => unit.HasValue ? (Double?)unit.Value.KilopoundsForcePerFoot : null, value => value is { } ? ForcePerLength.FromKilopoundsForcePerFoot((Double)value) : (ForcePerLength?)null, "[k/ft]");
		}

		/// <summary>
		/// Distributed moments are given in kilonewton meters per meter for metric and
		/// kilopound-force feet per foot for imperial, and null passes through unchanged.
		/// </summary>
		protected void ConfigureTorquePerLengthUnitWithKilonewtonMetersPerMeterAndKilopoundForceFeetPerFoot(ExcelObjectUnitPropertyConfiguration<TorquePerLength?> unitConfig)
		{
			unitConfig.HasMetricUnit(unit => unit.HasValue ? (Double?)unit.Value.KilonewtonMetersPerMeter : null, value => value is { } ? TorquePerLength.FromKilonewtonMetersPerMeter((Double)value) : (TorquePerLength?)null, "[kNm/m]");
			unitConfig.HasImperialUnit(unit => unit.HasValue ? (Double?)unit.Value.KilopoundForceFeetPerFoot : null, value => value is { } ? TorquePerLength.FromKilopoundForceFeetPerFoot((Double)value) : (TorquePerLength?)null, "[k-ft/ft]");
		}
	}
}
