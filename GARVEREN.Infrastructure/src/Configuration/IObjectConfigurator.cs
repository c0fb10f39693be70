using System;
using System.Collections.Generic;

namespace GARVEREN.Infrastructure.Configuration
{
    /// <summary>
    ///     Abstraction that is meant to expose and configure one or more implementations of
    ///     <see cref="IObjectConfiguration{TPropertyConfiguration}"/> to serialize and deserialize <see cref="Type"/>
    /// </summary>
    /// <typeparam name="T">
    ///     The implementation type of <see cref="IObjectConfiguration{TPropertyConfiguration}"/>
    /// </typeparam>
    public interface IObjectConfigurator<out T>
        where T : IObjectConfiguration<IObjectPropertyConfiguration>
    {
        /// <summary>
        ///     Gets the <see cref="IObjectConfiguration{TPropertyConfiguration}"/> associated with <paramref name="type"/> if it exists
        /// </summary>
        /// <param name="type">
        ///     The <see cref="Type"/> that the <see cref="IObjectConfiguration{TPropertyConfiguration}"/> is being searched for
        /// </param>
        /// <returns>
        ///     The <see cref="IObjectConfiguration{TPropertyConfiguration}"/> associated with <paramref name="type"/>
        /// </returns>
        T GetConfiguration(Type type);

        /// <summary>
        ///     Gets all the configured types in this instance
        /// </summary>
        /// <returns>
        ///     The <see cref="IReadOnlyList{T}"/> containing the configured type keys
        /// </returns>
        IReadOnlyList<Type> GetConfiguredTypes();

        /// <summary>
        ///     Gets the dependency tree of all the configured types in this instance
        /// </summary>
        /// <remarks>
        ///     The <see cref="IObjectConfiguration{TPropertyConfiguration}.DependsOn"/> is leveraged to in order to properly sequence
        ///     each of the configured types as dictated by the developer
        /// </remarks>
        /// <returns>
        ///     The <see cref="Queue{T}"/> containing the configured types in order of dependency
        /// </returns>
        Queue<Type> GetTypeDependencyTree();

        /// <summary>
        ///     Queries this instance to determine if there is a valid
        ///     <see cref="IObjectConfiguration{TPropertyConfiguration}"/> for the provided <paramref name="type"/>
        /// </summary>
        /// <param name="type">
        ///     The <see cref="Type"/> to query for
        /// </param>
        /// <returns>
        ///     true if there was a valid configuration for the <paramref name="type"/>; false otherwise
        /// </returns>
        bool HasConfigurationFor(Type type);
    }
}
