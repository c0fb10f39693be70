using System;
using System.Collections.Generic;
using System.Linq;

namespace GARVEREN.Infrastructure.Configuration
{
    /// <summary>
    ///     Provides a base for configuring types with properties for serialization purposes
    /// </summary>
    /// <typeparam name="T">
    ///     The configuration that is being implemented
    /// </typeparam>
    public abstract class ObjectConfigurator<T>
        : IObjectConfigurator<T> where T : IObjectConfiguration<IObjectPropertyConfiguration>
    {
        /// <summary>
        ///     Provides <see cref="IObjectConfiguration{TPropertyConfiguration}"/> lookup given a <see cref="Type"/>
        /// </summary>
        protected readonly Dictionary<Type, T> Mapping;

        /// <summary>
        ///     Provides the configurations that this class was initially instantiated with
        /// </summary>
        protected IReadOnlyList<T> Configurations { get; }

        /// <summary>
        ///     Constructs a new <see cref="ObjectConfigurator{T}"/> with the given <paramref name="configurations"/>
        /// </summary>
        /// <param name="configurations">
        ///     The <see cref="IReadOnlyList{T}"/> of configurations to work with
        /// </param>
        protected ObjectConfigurator(IReadOnlyList<T> configurations)
        {
            configurations.IsNotNull(nameof(configurations));
            configurations.HasAtLeastNElements(1, nameof(configurations));

            // Copies the caller's list so later changes to it cannot alter the configurations this
            // instance was built from.
            Configurations = configurations.ToArray();

            // ToDictionary throws if two configurations share a ConfiguredType, so each type may
            // be configured only once.
            Mapping = Configurations.ToDictionary(configuration => configuration.ConfiguredType,
                                                                 configuration => configuration);
        }

        /// <summary>
        ///     Gets the <see cref="IObjectConfiguration{TPropertyConfiguration}"/> associated with <paramref name="type"/> if it exists
        /// </summary>
        /// <param name="type">
        ///     The <see cref="Type"/> that the <see cref="IObjectConfiguration{TPropertyConfiguration}"/> is being searched for
        /// </param>
        /// <returns>
        ///     The <see cref="IObjectConfiguration{TPropertyConfiguration}"/> associated with <paramref name="type"/>
        /// </returns>
        public T GetConfiguration(Type type)
        {
            // Checked first so an unknown type fails with a message naming it rather than a bare
            // KeyNotFoundException.
            if (!HasConfigurationFor(type))
            {
                throw new ArgumentException($"Type {type.Name} is not configured.");
            }

            return Mapping[type];
        }

        /// <summary>
        ///     Gets all the configured types in this instance
        /// </summary>
        /// <returns>
        ///     The <see cref="IReadOnlyList{T}"/> containing the configured type keys
        /// </returns>
        public IReadOnlyList<Type> GetConfiguredTypes() => Mapping.Keys.ToArray();

        /// <summary>
        ///     Indicates whether <paramref name="type"/> has an associated <see cref="IObjectConfiguration{TPropertyConfiguration}"/>
        /// </summary>
        /// <param name="type">
        ///     The <see cref="Type"/> being checked for a configuration
        /// </param>
        /// <returns>
        ///     true if there was a configuration for <paramref name="type"/>; false otherwise
        /// </returns>
        public bool HasConfigurationFor(Type type) => Mapping.ContainsKey(type);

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
        public Queue<Type> GetTypeDependencyTree()
        {
            // Types with a null or empty DependsOn need no ordering and go to the front of the
            // queue in dictionary order.
            var initialTypes = Mapping.Where(map => map.Value.DependsOn == null || map.Value.DependsOn.Count == 0)
                                      .Select(map => map.Key)
                                      .ToArray();

            IDictionary<Type, Type[]> dependentTypes = Mapping.Where(map => map.Value.DependsOn != null && map.Value.DependsOn.Count != 0)
                                        .ToDictionary(map => map.Key, map => map.Value.DependsOn.ToArray());

            // Collects every type named as a dependency; the loop below keeps only those that are
            // not themselves configured with dependencies.
            var metadataTypes = dependentTypes.SelectMany(map => map.Value)
                                              .Distinct()
                                              .ToList();

            foreach (var dependant in dependentTypes)
            {
                // What remains counts as already satisfied, so a dependency on a type that is
                // unconfigured or has no dependencies never blocks.
                if (metadataTypes.Contains(dependant.Key))
                {
                    metadataTypes.Remove(dependant.Key);
                }
            }

            var count = dependentTypes.Count;
            var typeQueue = new Queue<Type>(initialTypes);
            var cyclicalTypes = new List<KeyValuePair<Type, Type[]>>();

            // Each pass enqueues every entry whose dependencies are all satisfied; passes repeat
            // until nothing is left.
            while (count != 0)
            {
                dependentTypes = ParseDependencies(dependentTypes, typeQueue, metadataTypes);

                // A pass that enqueued nothing means the rest cannot be resolved, so the last
                // entry is set aside as cyclic and removed to let the next pass proceed. Example:
                // A depends on B and B on A; the pass frees neither, so one is removed, and the
                // other is enqueued on the following pass.
                if (count == dependentTypes.Count)
                {
                    var type = dependentTypes.Last();
                    cyclicalTypes.Add(type);
                    dependentTypes.Remove(type.Key);
                }

                count = dependentTypes.Count;
            }

            // Reported only after the loop, so every removed entry is listed together in one
            // exception.
            if (cyclicalTypes.Count > 0)
            {
                throw new Exception("The following types contain cyclic dependencies in their configurations:" +
                                    $"{Environment.NewLine}{string.Join(Environment.NewLine, cyclicalTypes.Select(type => $"{type.Key.Name} depends on {string.Join(", ", type.Value.Select(e => e.Name))}"))}");
            }

            return typeQueue;
        }

        /// <summary>
        ///     Parses the dependencies associated with each <see cref="Type"/> in the given <paramref name="data"/>
        ///     in order to properly sequence the <see cref="Type"/> provided in <paramref name="queue"/>
        /// </summary>
        /// <param name="data">
        ///     The <see cref="IDictionary{TKey,TValue}"/> containing a <see cref="Type"/> identified as key
        ///     with its associated dependent types known as values
        /// </param>
        /// <param name="queue">
        ///     The <see cref="Queue{T}"/> containing the ordered types called by <see cref="GetTypeDependencyTree"/>
        /// </param>
        /// <param name="metadata">
        ///     The <see cref="IReadOnlyList{T}"/> containing the types that do not require any further parsing in the
        ///     <paramref name="data"/>
        /// </param>
        /// <returns>
        ///     The un-parsed types, if any, as a <see cref="IDictionary{TKey,TValue}"/>
        /// </returns>
        private IDictionary<Type, Type[]> ParseDependencies(IDictionary<Type, Type[]> data,
                                                            Queue<Type> queue,
                                                            IReadOnlyList<Type> metadata)
        {
            var nextSet = new Dictionary<Type, Type[]>();

            foreach (var mappings in data)
            {
                // An entry is enqueued only once all its dependencies are already queued or
                // counted as satisfied; entries freed earlier in the same pass count for those
                // later in it.
                if (mappings.Value.Length == 0 || mappings.Value.All(type => queue.Contains(type) || metadata.Contains(type)))
                {
                    queue.Enqueue(mappings.Key);
                }
                else
                {
                    nextSet.Add(mappings.Key, mappings.Value);
                }
            }

            return nextSet;
        }
    }
}
