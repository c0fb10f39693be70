/*
 * Exposes one lazily built SimpleInjectorBootstrapper as an IBootstrapper. The nested class's
 * static constructor creates it on the first Instance read, and every later read returns that same
 * object.
 */
using GARVEREN.Bootstrappers.SimpleInjector4;
using GARVEREN.Infrastructure.Bootstrapping;

namespace GARVEREN.Services
{
    public sealed class SimpleInjector
    {
        private SimpleInjector() { }

        public static IBootstrapper Instance
        {
            get
            {
                return Nested.instance;
            }
        }

        private class Nested
        {
            internal static readonly IBootstrapper instance;

            static Nested()
            {
                instance = new SimpleInjectorBootstrapper();
            }
        }
    }
}
