using System;

namespace GARVEREN.Infrastructure.Configuration
{
    /// <summary>
    ///     Provides a non-typesafe interface to access <see cref="ObjectPropertyConfiguration{T,TValue,TConfiguration}" />
    /// </summary>
    public interface IObjectPropertyConfiguration
    {
        /// <summary>
        ///     Gets the value stored in <paramref name="instance" />'s property
        /// </summary>
        /// <param name="instance">
        ///     The <see cref="object" /> containing the property object value
        /// </param>
        /// <returns>
        ///     The property's value contained in <paramref name="instance" />
        /// </returns>
        object GetPropertyValue(object instance);

        /// <summary>
        /// Sets the value stored in <paramref name="instance" />'s property to <paramref name="value" />
        /// </summary>
        /// <param name="instance">
        ///     The <see cref="object" /> containing the property
        /// </param>
        /// <param name="value">
        ///     The value to set to <paramref name="instance" />'s property
        /// </param>
        void SetPropertyValue(object instance, object value);

        /// <summary>
        ///     Gets the type associated with this configuration
        /// </summary>
        Type PropertyType { get; }

        /// <summary>
        ///     Gets the name of the property configuration
        /// </summary>
        string PropertyName { get; }

        /// <summary>
        ///     Provides the expression path as a <see cref="string"/>
        /// </summary>
        string PropertyExpression { get; }
    }
}
