using System;

namespace GARVEREN.Infrastructure.Bootstrapping
{
    /// <summary>
    ///     Identifies the <see cref="Type"/> being registered and the implementation
    /// </summary>
    internal sealed class ContainerRegistration
    {
        /// <summary>
        ///     Constructs a new <see cref="ContainerRegistration"/> with the given
        ///     <paramref name="interfaceType"/> and <paramref name="implementationType"/>
        /// </summary>
        /// <param name="interfaceType">
        ///     The <see cref="Type"/> for the interface being implemented
        /// </param>
        /// <param name="implementationType">
        ///     The <see cref="Type"/> of the implementation
        /// </param>
        public ContainerRegistration(Type interfaceType, Type implementationType)
        {
            // Each argument is checked for null, and the value the guard returns is stored, so
            // both properties are never null.
            Interface = interfaceType.IsNotNull(nameof(interfaceType));
            Implementation = implementationType.IsNotNull(nameof(implementationType));
        }

        /// <summary>
        ///     The <see cref="Type"/> for the interface being implemented
        /// </summary>
        public Type Interface { get; }

        /// <summary>
        ///     The <see cref="Type"/> for the implementation
        /// </summary>
        public Type Implementation { get; }
    }
}
