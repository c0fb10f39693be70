/*
 * Builds the SimpleInjector container through its bootstrapper, verifies every registration, then
 * checks that one scope resolves the Excel export, import and validation services and the event
 * service.
 */
using GARVEREN.Bootstrappers.SimpleInjector4;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.Infrastructure.Events;
using GARVEREN.Infrastructure.Extensions;
using Xunit;

namespace GARVEREN.Tests
{
    public class ContainerTests
    {
        [Fact]
        public void Container_verifies_and_scopes_resolve_the_services()
        {
            var bootstrapper = new SimpleInjectorBootstrapper();
            bootstrapper.Verify();

            // CreateScope's result is used two ways: as IDisposable, so the using block ends the
            // scope, and as the IServiceProvider that the GetService extension reads.
            using (var scope = (System.IDisposable)bootstrapper.CreateScope())
            {
                var services = (System.IServiceProvider)scope;
                Assert.NotNull(services.GetService<IExcelExportService>());
                Assert.NotNull(services.GetService<IExcelImportService>());
                Assert.NotNull(services.GetService<IExcelValidator>());
                Assert.NotNull(services.GetService<IEventService>());
            }
        }
    }
}
