using System;
using System.Collections.Generic;

namespace GARVEREN.Infrastructure.Configuration
{
    /// <summary>
    ///     Provides a type-safe way to configure an object
    /// </summary>
    /// <remarks>
    ///     This method is not meant to replace any potential serialization, but instead provide a way to instruct
    ///     a serialization client like Json.NET or ProtoBuf to use an expression tree instead of the built-in
    ///     reflection options
    /// </remarks>
    public interface IObjectConfiguration<out TPropertyConfiguration>
    {
        /// <summary>
        ///     The <see cref="Type"/> that is being configured
        /// </summary>
        /// <returns>
        ///     The configured type
        /// </returns>
        Type ConfiguredType { get; }

        /// <summary>
        ///     Gets the configured properties of the <see cref="ConfiguredType"/>
        /// </summary>
        /// <returns>
        ///     The <see cref="IReadOnlyList{T}"/> containing the configured properties
        /// </returns>
        IReadOnlyList<TPropertyConfiguration> Properties { get; }

        /// <summary>
        ///     Gets the types that the <see cref="ConfiguredType"/> depends on
        /// </summary>
        /// <returns>
        ///     The <see cref="IReadOnlyList{T}"/> containing the specified dependencies
        /// </returns>
        IReadOnlyList<Type> DependsOn { get; }
    }
}
