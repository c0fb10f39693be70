/*
 * Maps a property value to and from cell values per system of units: each system has a getter
 * producing the value written out, a setter rebuilding the property value from what was read, and
 * a unit text used in headers. A configuration is filled through the fluent methods, after which
 * the lookups switch on ExcelSystemOfUnits and throw ArgumentOutOfRangeException for values other
 * than Metric and Imperial. The one-argument subclass takes delegates without the owning instance
 * and wraps them into the two-argument form.
 */
using System;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Configurations
{
	internal class ExcelObjectUnitPropertyConfiguration<TObject, TValue>
		where TObject : class, IExcelModuleObject
	{
		internal Func<TObject, TValue, object>? metricGet;
		internal Func<TObject, object, TValue>? metricSet;
		internal string? metricHeaderUnit;

		internal Func<TObject, TValue, object>? imperialGet;
		internal Func<TObject, object, TValue>? imperialSet;
		internal string? imperialHeaderUnit;

		/// <summary>
		/// Set true only by the matching HasXUnit call or by HasUnitHeader; the setter is internal
		/// so another configuration's flags can be copied across.
		/// </summary>
		public bool IsMetricConfigured { get; internal set; }
		public bool IsImperialConfigured { get; internal set; }

		public ExcelObjectUnitPropertyConfiguration<TObject, TValue> HasMetricUnit(Func<TObject, TValue, object> getUnitValue, Func<TObject, object, TValue> setUnitValue, string headerUnit)
		{
			this.metricGet = Guard.IsNotNull(getUnitValue, nameof(getUnitValue));
			this.metricSet = Guard.IsNotNull(setUnitValue, nameof(setUnitValue));
			this.metricHeaderUnit = Guard.IsNotNull(headerUnit, nameof(headerUnit));

			IsMetricConfigured = true;
			return this;
		}

		public ExcelObjectUnitPropertyConfiguration<TObject, TValue> HasImperialUnit(Func<TObject, TValue, object> getUnitValue, Func<TObject, object, TValue> setUnitValue, string headerUnit)
		{
			this.imperialGet = Guard.IsNotNull(getUnitValue, nameof(getUnitValue));
			this.imperialSet = Guard.IsNotNull(setUnitValue, nameof(setUnitValue));
			this.imperialHeaderUnit = Guard.IsNotNull(headerUnit, nameof(headerUnit));

			IsImperialConfigured = true;
			return this;
		}

		public TValue CreateUnitFromValue(TObject instance, object value, ExcelSystemOfUnits unit)
		{
			TValue setValue = default;
			switch (unit)
			{
				case ExcelSystemOfUnits.Metric:
					setValue = metricSet(instance, value);
					break;
				case ExcelSystemOfUnits.Imperial:
					setValue = imperialSet(instance, value);
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(unit), unit, null);
			}

			return setValue;
		}

		/// <summary>
		/// Returns object rather than TValue because the getter may yield a different type, such as
		/// a plain number for a quantity.
		/// </summary>
		public object? GetValueFromUnit(TObject instance, TValue? value, ExcelSystemOfUnits unit)
		{
			// A null value returns null before any delegate runs, so getters never receive null;
			// for a non-nullable value type this check is always false.
			if (value == null)
			{
				return null;
			}

			switch (unit)
			{
				case ExcelSystemOfUnits.Metric:
					return metricGet(instance, value);
				case ExcelSystemOfUnits.Imperial:
					return imperialGet(instance, value);
				default:
					throw new ArgumentOutOfRangeException(nameof(unit), unit, null);
			}
		}

		/// <summary>
		/// Both systems get identity conversions, so only the header text differs: a value of 5 is
		/// written as 5 whether Metric or Imperial is chosen. Calling this after HasMetricUnit or
		/// HasImperialUnit replaces those delegates.
		/// </summary>
		public ExcelObjectUnitPropertyConfiguration<TObject, TValue> HasUnitHeader(string metricHeader, string imperialHeader)
		{
			//1. Create headers objects
			this.metricHeaderUnit = metricHeader;
			this.metricGet = (TObject instance, TValue input) => (object)input;
			this.metricSet = (TObject instance, object input) => (TValue)input;
			this.imperialHeaderUnit = imperialHeader;
			this.imperialGet = (TObject instance, TValue input) => (object)input;
			// The cast in the setter throws InvalidCastException if the read value is not already
			// a TValue.
			this.imperialSet = (TObject instance, object input) => (TValue)input;
			this.IsMetricConfigured = true;
			this.IsImperialConfigured = true;
			return this;
		}

		/// <summary>
		/// The returned text replaces the "{unit}" placeholder when the property header is built.
		/// </summary>
		public string GetHeaderForUnit(ExcelSystemOfUnits unit)
		{
			switch (unit)
			{
				case ExcelSystemOfUnits.Metric:
					return metricHeaderUnit;
				case ExcelSystemOfUnits.Imperial:
					return imperialHeaderUnit;
				default:
					throw new ArgumentOutOfRangeException(nameof(unit), unit, null);
			}
		}
	}

	/// <summary>
	/// TObject is fixed to IExcelModuleObject, so the wrapped delegates match the base fields for
	/// any instance type.
	/// </summary>
	internal sealed class ExcelObjectUnitPropertyConfiguration<TValue> : ExcelObjectUnitPropertyConfiguration<IExcelModuleObject, TValue> //This is identical to `ExcelObjectUnitPropertyConfiguration<TObject, TValue>` apart from no access to the instance in `Func`s. So we can just overwrite the methods and wrap them (pass / put around the Func inside a new one with new args).
	{
		public ExcelObjectUnitPropertyConfiguration<TValue> HasMetricUnit(Func<TValue, object> getUnitValue, Func<object, TValue> setUnitValue, string headerUnit)
		{
			getUnitValue = Guard.IsNotNull(getUnitValue, nameof(getUnitValue));
			setUnitValue = Guard.IsNotNull(setUnitValue, nameof(setUnitValue));

			// The wrapper discards the instance argument, letting the base class call these
			// delegates exactly like instance-aware ones.
			var getWrapper = new Func<IExcelModuleObject, TValue, object>((instance, value) => getUnitValue(value));
			var setWrapepr = new Func<IExcelModuleObject, object, TValue>((instance, value) => setUnitValue(value));
			HasMetricUnit(getWrapper, setWrapepr, headerUnit);

			return this;
		}

		public ExcelObjectUnitPropertyConfiguration<TValue> HasImperialUnit(Func<TValue, object> getUnitValue, Func<object, TValue> setUnitValue, string headerUnit)
		{
			getUnitValue = Guard.IsNotNull(getUnitValue, nameof(getUnitValue));
			setUnitValue = Guard.IsNotNull(setUnitValue, nameof(setUnitValue));

			var getWrapper = new Func<IExcelModuleObject, TValue, object>((instance, value) => getUnitValue(value));
			var setWrapepr = new Func<IExcelModuleObject, object, TValue>((instance, value) => setUnitValue(value));
			HasImperialUnit(getWrapper, setWrapepr, headerUnit);

			return this;
		}
	}
}
