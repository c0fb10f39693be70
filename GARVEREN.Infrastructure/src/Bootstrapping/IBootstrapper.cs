using System;

namespace GARVEREN.Infrastructure.Bootstrapping
{
    /// <summary>
    ///     Provides a way for consuming applications to obtain private or internal registered
    ///     <see cref="IServiceProvider"/> implementations
    /// </summary>
    public interface IBootstrapper
    {
        /// <summary>
        ///     Creates a new scope for the underlying library to obtain instances from
        /// </summary>
        /// <returns>
        ///     The <see cref="IServiceProvider"/> implementation
        /// </returns>
        IServiceProvider CreateScope();

        /// <summary>
        ///     Verifies that all registered types are valid (if necessary)
        /// </summary>
        void Verify();
    }
}
