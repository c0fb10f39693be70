using System;
using System.Linq.Expressions;
using System.Reflection;
using GARVEREN.Infrastructure.Extensions;

namespace GARVEREN.Infrastructure.Configuration
{
    /// <summary>
    ///     Represents the base configuration for a <see cref="T:PropertyInfo" />
    /// </summary>
    public abstract class ObjectPropertyConfiguration
        : IObjectPropertyConfiguration
    {
        /// <summary>
        ///     Gets the value of the property from the provided <paramref name="instance" />
        /// </summary>
        /// <param name="instance">
        ///     The <see cref="T:System.Reflection.PropertyInfo" /> containing the property and its value
        /// </param>
        /// <returns>
        ///     The value of the property if present; null otherwise
        /// </returns>
        public abstract object GetPropertyValue(object instance);

        /// <summary>
        ///     Sets the value of the property in the provided <paramref name="instance" />
        /// </summary>
        /// <param name="instance">
        ///     The <see cref="T:System.Reflection.PropertyInfo" /> containing the property and its value
        /// </param>
        /// <param name="value">
        ///     The value to set
        /// </param>
        public abstract void SetPropertyValue(object instance, object value);

        /// <summary>
        ///     Provides the <see cref="Type" /> of this configuration
        /// </summary>
        public abstract Type PropertyType { get; }

        /// <summary>
        ///     Provides the name of this configuration
        /// </summary>
        public abstract string PropertyName { get; }

        /// <summary>
        ///     Provides the expression path as a <see cref="string"/>
        /// </summary>
        public abstract string PropertyExpression { get; }
    }

    /// <summary>
    ///     Represents the base configuration for a <see cref="PropertyInfo" /> property of a <see cref="Type" />
    ///     of a specified <typeparamref name="TValue" /> from a provided <typeparamref name="TConfiguration" />
    /// </summary>
    /// <typeparam name="T">
    ///     The <see cref="Type" /> of the <see cref="PropertyInfo" /> being configured
    /// </typeparam>
    /// <typeparam name="TValue">
    ///     The <see cref="Type" /> of the value for the provided <typeparamref name="T" />
    /// </typeparam>
    /// <typeparam name="TConfiguration">
    ///     The <see cref="Type" /> implementation of <see cref="IObjectPropertyConfiguration" /> to use
    /// </typeparam>
    public abstract class ObjectPropertyConfiguration<T, TValue, TConfiguration>
        : ObjectPropertyConfiguration, IEquatable<ObjectPropertyConfiguration<T, TValue, TConfiguration>>
        where T : class
    {
        /// <summary>
        ///     Holds the property getter as a <see cref="Func{TResult}" />
        /// </summary>
        protected readonly Func<T, TValue> @get;

        /// <summary>
        ///     Holds the <see cref="PropertyInfo" /> associated with <typeparamref name="T" />
        /// </summary>
        protected readonly PropertyInfo propertyInfo;

        /// <summary>
        ///     Holds the <typeparamref name="TConfiguration" /> implementation for the provided
        ///     <typeparamref name="TConfiguration" />
        /// </summary>
        protected readonly TConfiguration objectConfiguration;
        /// <summary>
        /// Filled once from the expression so PropertyExpression does not rebuild the path string
        /// on each read.
        /// </summary>
        private string propertyExpression;

        /// <summary>
        ///     Constructs a new <see cref="ObjectPropertyConfiguration{T,TValue,TConfiguration}" /> from the given
        ///     <paramref name="expression" />
        /// </summary>
        /// <param name="expression">
        ///     The <see cref="Expression{TDelegate}" /> to use for configuration
        /// </param>
        protected ObjectPropertyConfiguration(Expression<Func<T, TValue>> expression)
        {
            // The getter delegate and PropertyInfo both come from the one expression, so reads and
            // writes address the same property.
            expression.IsNotNull(nameof(expression));
            (@get, propertyInfo) = expression.DissectExpression();
            propertyExpression = expression.GetExpressionPathAsString();
        }

        /// <summary>
        ///     Constructs a new <see cref="ObjectPropertyConfiguration{T,TValue,TConfiguration}" /> from the given
        ///     <paramref name="expression" /> and <paramref name="objectConfiguration" />
        /// </summary>
        /// <param name="expression">
        ///     The <see cref="Expression{TDelegate}" /> to use for configuration
        /// </param>
        /// <param name="objectConfiguration">
        ///     The <typeparamref name="TConfiguration" /> implementation
        /// </param>
        protected ObjectPropertyConfiguration(Expression<Func<T, TValue>> expression, TConfiguration objectConfiguration)
            : this(expression)
        {
            // Assigned after the chained constructor, which leaves it at its default when only an
            // expression is given.
            this.objectConfiguration = objectConfiguration;
        }

        /// <summary>
        ///     Gets the value of the property from the provided <paramref name="instance" />
        /// </summary>
        /// <param name="instance">
        ///     The <see cref="PropertyInfo" /> containing the property and its value
        /// </param>
        /// <returns>
        ///     The value of the property if present; null otherwise
        /// </returns>
        public override object GetPropertyValue(object instance)
        {
            instance.IsNotNull(nameof(instance));
            // Checked before the cast so a wrong instance type fails through the guard rather than
            // an InvalidCastException.
            instance.IsOfType<T>(nameof(instance));
            return @get((T) instance);
        }

        /// <summary>
        ///     Sets the value of the property of <paramref name="instance" /> with the provided <paramref name="value" />
        /// </summary>
        /// <param name="instance">
        ///     The <see cref="PropertyInfo" /> containing the property and its value
        /// </param>
        /// <param name="value">
        ///     The value to set
        /// </param>
        public override void SetPropertyValue(object instance, object value)
        {
            instance.IsNotNull(nameof(instance));
            instance.IsOfType<T>(nameof(instance));

            // Guids are often (not always) serialized to a string form;
            // We need to convert it back into a Guid object
            if (PropertyType == typeof(Guid) && value is string guid)
            {
                // Runs before the null check; a string that is not a valid Guid makes Guid.Parse
                // throw a FormatException.
                value = Guid.Parse(value.ToString());
            }

            if (value == null)
            {
                // A null value is passed straight through; for a non-nullable value-type property
                // SetValue throws.
                propertyInfo.SetValue(instance, null);
                return;
            }

            // Objects may have unknown underlying types; we need to  assign the value provided from serialized data
            if (PropertyType == typeof(object))
            {
                // An object property takes the value as it is, since there is no narrower type to
                // convert to.
                propertyInfo.SetValue(instance, value);
                return;
            }

            // Retain enums
            if (PropertyType.IsEnum && value is int ordinal)
            {
                // An int is turned into the enum value itself, since Convert.ChangeType cannot
                // convert to an enum type.
                propertyInfo.SetValue(instance, Enum.ToObject(PropertyType, ordinal));
                return;
            }

            // An exact type match is set unchanged; anything else goes through Convert.ChangeType,
            // which throws when no conversion exists. Example: a long 5 for an int property
            // becomes int 5.
            propertyInfo.SetValue(instance, PropertyType == value.GetType() ? value : Convert.ChangeType(value, PropertyType));
        }

        /// <summary>
        ///     Completes the property configuration, returning the associated
        ///     <typeparamref name="TConfiguration" />
        /// </summary>
        /// <returns>
        ///     The <typeparamref name="TConfiguration" />
        /// </returns>
        public TConfiguration FinishPropertyConfiguration() => objectConfiguration;

        /// <inheritdoc />
        public override Type PropertyType => propertyInfo.PropertyType.GetActualType();

        /// <inheritdoc />
        public override string PropertyName => propertyInfo.Name;

        /// <inheritdoc />
        public override string PropertyExpression => propertyExpression;

        /// <summary>
        ///     Indicates whether or not the current instance and the provided
        ///     <paramref name="other" /> are equal
        /// </summary>
        /// <param name="other">
        ///     The other <see cref="ObjectPropertyConfiguration{T,TValue,TConfiguration}" />
        /// </param>
        /// <returns>
        ///     true if they are equal to one another; false otherwise
        /// </returns>
        public bool Equals(ObjectPropertyConfiguration<T, TValue, TConfiguration> other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Two configurations are equal when they target the same PropertyInfo, whatever the
            // expression or owning configuration, matching GetHashCode.
            return propertyInfo.Equals(other.propertyInfo);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact runtime type match is required, so subclasses sharing a PropertyInfo are
            // still unequal.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((ObjectPropertyConfiguration<T, TValue, TConfiguration>) obj);
        }

        /// <inheritdoc />
        public override int GetHashCode() => propertyInfo.GetHashCode();
    }
}
