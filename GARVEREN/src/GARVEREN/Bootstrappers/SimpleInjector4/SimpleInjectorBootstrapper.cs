/*
 * Builds a SimpleInjector container for the Excel data-access code from four marker assemblies. It
 * scans them for concrete, non-nested classes that implement interfaces, and automatically
 * registers every interface that exactly one such class implements. It then adds by hand the
 * collections, scoped services and a validator decorator for the types the scan excludes. The
 * automatic pass runs first, so with overriding disabled a manual registration of a type the scan
 * already registered would throw. Callers open a thread scope through CreateScope before resolving
 * scoped services, and Verify checks the configuration only when called.
 */
using FluentValidation;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Excel.Wrappers;
using GARVEREN.DataAccess.Implementation.Compatibility;
using GARVEREN.DataAccess.Implementation.EnumMapping;
using GARVEREN.DataAccess.Implementation.Information;
using GARVEREN.DataAccess.Implementation.Manipulation;
using GARVEREN.DataAccess.Implementation.Readers;
using GARVEREN.DataAccess.Implementation.Readers.TypeReaders;
using GARVEREN.DataAccess.Implementation.Writers;
using GARVEREN.DataAccess.Implementation.Writers.TypeWriters;
using GARVEREN.DataAccess.Validation;
using GARVEREN.DataAccess.Validation.Custom;
using GARVEREN.Infrastructure.Bootstrapping;
using GARVEREN.Infrastructure.DependencyInjection;
using GARVEREN.Infrastructure.Events;
using SimpleInjector;
using SimpleInjector.Lifestyles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GARVEREN.Bootstrappers.SimpleInjector4
{
    public sealed class SimpleInjectorBootstrapper : IBootstrapper
    {
        /// <summary>
        /// These indexes depend on the order of Assemblies: index 1 is the implementation marker's
        /// assembly and index 3 the validation one. Reordering the array silently changes which
        /// assembly the collections are built from.
        /// </summary>
        private System.Reflection.Assembly ImplementationAssembly => Assemblies[1];
        private System.Reflection.Assembly ValidationAssembly => Assemblies[3];

        private readonly System.Reflection.Assembly[] Assemblies =
            new System.Reflection.Assembly[]
            {
                typeof(GARVEREN.DataAccess.Contracts.BootstrapMarker).Assembly,
                typeof(GARVEREN.DataAccess.Implementation.BootstrapMarker).Assembly,
                typeof(GARVEREN.DataAccess.Excel.BootstrapMarker).Assembly,
                typeof(GARVEREN.DataAccess.Validation.BootstrapMarker).Assembly,
            };

        private readonly global::SimpleInjector.Container container;

        /// <summary>
        /// A scanned class is skipped when it is itself a key or implements any key interface, so
        /// none of its interfaces are registered automatically. Only the keys are checked; the
        /// strings just record the reason. Collection and scoped types are registered manually
        /// later.
        /// </summary>
        private readonly IDictionary<Type, string> TypesThatShouldNotAutomaticallyRegister =
            new Dictionary<Type, string>
            {
                { typeof(IExcelWorksheetWriter), "Needs to be registered as collection" },
                { typeof(IExcelWorksheetReader), "Needs to be registered as collection" },
                { typeof(IExcelObjectPropertyConfiguration), "Data object, no injection required" },
                { typeof(IExcelObjectConfiguration), "Needs to be registered as collection" },
                { typeof(IColumnInformation), "Data object, no injection required" },
                { typeof(IPropertyInformation), "Data object, no injection required" },
                { typeof(IExcelTypeWriter), "Needs to be registered as collection" },
                { typeof(IExcelTypeReader), "Needs to be registered as collection" },
                { typeof(IExcelObjectPropertyCompatibility), "Needs to be registered as collection" },
                { typeof(IExcelWrapper), "Requires scoped lifetime" },
                { typeof(IExcelEnumToStringMapper), "Requires scoped lifetime" },
                { typeof(IExcelStringToEnumMapper), "Requires scoped lifetime" },
                { typeof(IEnumMapperTranslationLocator), "Requires scoped lifetime" },
                { typeof(IEventService), "Requires scoped lifetime" },
                { typeof(IEvent), "Data object, no injection required" },
                { typeof(GARVEREN.DataAccess.Models.Interfaces.IExcelModuleObject), "Data object, no injection required" },
                { typeof(IEventSubscription), "Data object, no injection required." },
                { typeof(IExcelObjectManipulator), "Needs to be registered as collection" },
                { typeof(IExcelModelManipulation), "Needs to be registered as collection" },
            };

        /// <summary>
        /// A thread-scoped default lifestyle makes Lifestyle.Scoped registrations live inside
        /// ThreadScopedLifestyle scopes. With auto-verification off, checking happens only through
        /// Verify.
        /// </summary>
        public SimpleInjectorBootstrapper()
        {
            container = new Container();
            container.Options.AllowOverridingRegistrations = false;
            container.Options.DefaultScopedLifestyle = new ThreadScopedLifestyle();
            container.Options.EnableAutoVerification = false;

            InitializeContainer();
        }

        /// <summary>
        /// The caller's container options are left unchanged. It needs a DefaultScopedLifestyle for
        /// the Lifestyle.Scoped registrations, and CreateScope assumes that lifestyle is thread
        /// scoped.
        /// </summary>
        public SimpleInjectorBootstrapper(Container simpleInjectorContainer)
        {
            container = simpleInjectorContainer;

            InitializeContainer();
        }

        /// <summary>
        /// The returned Scope acts as the provider: scoped services resolved through it share one
        /// instance until the scope is disposed.
        /// </summary>
        public IServiceProvider CreateScope()
        {
            return ThreadScopedLifestyle.BeginScope(container);
        }

        public void Verify()
        {
            container.Verify();
        }

        private void InitializeContainer()
        {
            // The automatic pass must come first; the manual registrations cover exactly the types
            // the automatic pass left out.
            AutomaticallyRegisterTypes();
            ManuallyRegisterTypes();
        }

        private void ManuallyRegisterTypes()
        {
            RegisterDecorators();
            RegisterCollections();
            RegisterScopedServices();
        }

        private void RegisterDecorators()
        {
            // Resolving IExcelModelValidator yields the references validator, which wraps the
            // unique-names validator.
            this.RegisterDecorator<IExcelModelValidator, ExcelModelUniqueNamesValidator>(
                    typeof(ExcelModelReferencesValidator));
        }

        /// <summary>
        /// Decorators are applied in the order given, and each later decorator wraps the result of
        /// the earlier ones.
        /// </summary>
        private void RegisterDecorator<TInterface, TImplementation>(params Type[] decorators)
            where TInterface : class
            where TImplementation : class, TInterface
        {
            container.Register<TInterface, TImplementation>();

            foreach (var decorator in decorators)
            {
                container.RegisterDecorator(typeof(TInterface), decorator);
            }
        }

        private void RegisterCollections()
        {
            // Each call gathers every concrete implementation of the interface in one assembly
            // into an injectable collection. IValidator is the only one drawn from the validation
            // assembly.
            container.Collection.Register<IExcelWorksheetWriter>(ImplementationAssembly);
            container.Collection.Register<IExcelWorksheetReader>(ImplementationAssembly);
            container.Collection.Register<IExcelObjectConfiguration>(ImplementationAssembly);
            container.Collection.Register<IExcelObjectPropertyCompatibility>(ImplementationAssembly);
            container.Collection.Register<IExcelTypeWriter>(ImplementationAssembly);
            container.Collection.Register<IExcelTypeReader>(ImplementationAssembly);
            container.Collection.Register<IValidator>(ValidationAssembly);
            container.Collection.Register<IExcelObjectManipulator>(ImplementationAssembly);
            container.Collection.Register<IExcelModelManipulation>(ImplementationAssembly);
        }

        private void RegisterScopedServices()
        {
            // Each of these gets one instance per thread scope; resolving them with no active
            // scope throws.
            container.Register<IExcelWrapper, EPPlusWrapper>(Lifestyle.Scoped);
            container.Register<IEnumMapperTranslationLocator, ExcelEnumMapperTranslationLocator>(Lifestyle.Scoped);
            container.Register<IExcelEnumToStringMapper, ExcelEnumToStringMapper>(Lifestyle.Scoped);
            container.Register<IExcelStringToEnumMapper, ExcelStringToEnumMapper>(Lifestyle.Scoped);
            container.Register<IEventService, EventService>(Lifestyle.Scoped);
        }

        private void AutomaticallyRegisterTypes()
        {
            // The pipeline runs in three steps: find candidate classes, pair each with each of its
            // interfaces, then drop interfaces that have several implementers.
            var registrations = CreateRegistrations(ScanAssembliesForTypes());
            registrations = SkipTypesThatHaveMultipleImplementations(registrations);

            // Grouping by class detects classes that still serve several interfaces. For example,
            // class C implementing IA and IB leaves two registrations and goes to the shared path.
            var registrationGroupedByType = registrations.GroupBy(registration => registration.ImplementationType);
            
            foreach (var group in registrationGroupedByType)
            {
                if (group.Count() == 1)
                {
                    RegisterSingleImplementation(group.Single());
                }
                else
                {
                    RegisterSingleImplementationToMultipleServices(group);
                }
            }
        }

        private void RegisterSingleImplementation(DependencyInjectionRegistration registration)
        {
            // This uses the container's default lifestyle, unlike the scoped shared path below.
            container.Register(registration.InterfaceType, registration.ImplementationType);
        }

        private void RegisterSingleImplementationToMultipleServices(IGrouping<Type, DependencyInjectionRegistration> group)
        {
            // A single scoped Registration is added under every interface, so within one scope IA
            // and IB resolve to the same C instance. Resolving them therefore requires a scope.
            Registration actualRegistration = Lifestyle.Scoped.CreateRegistration(group.Key, container);

            foreach (DependencyInjectionRegistration registration in group)
            {
                container.AddRegistration(registration.InterfaceType, actualRegistration);
            }
        }

        private IReadOnlyList<Type> ScanAssembliesForTypes()
        {
            // Open generic definitions are excluded because they cannot be registered as plain
            // interface-to-class mappings.
            return Assemblies
                .SelectMany(assembly => assembly
                    .GetTypes()
                    .Where(type =>
                        type.IsClass &&
                        !type.IsAbstract &&
                        (!type.ContainsGenericParameters || type.IsConstructedGenericType) &&
                        !type.IsNested &&
                        type.GetInterfaces().Length >= 1))
                .ToArray();
        }

        private IReadOnlyList<DependencyInjectionRegistration> CreateRegistrations(IReadOnlyList<Type> types)
        {
            // The capacity is only a starting size; a class contributes one entry per interface.
            List<DependencyInjectionRegistration> registrations = new List<DependencyInjectionRegistration>(types.Count);

            foreach (var type in types)
            {
                // GetInterfaces includes inherited interfaces, so a class is paired with every
                // interface in its hierarchy. Interfaces shared by several classes are removed in
                // the next step.
                var interfaces = type.GetInterfaces().ToArray();

                // One excluded interface anywhere in the hierarchy skips the whole class.
                bool shouldSkip = TypesThatShouldNotAutomaticallyRegister.ContainsKey(type) ||
                                  interfaces.Any(iface => TypesThatShouldNotAutomaticallyRegister.ContainsKey(iface));
                if (shouldSkip)
                {
                    continue;
                }

                registrations.AddRange(interfaces
                    .Select(iface => new DependencyInjectionRegistration(iface, type)));
            }

            return registrations;
        }

        private IReadOnlyList<DependencyInjectionRegistration> SkipTypesThatHaveMultipleImplementations(IReadOnlyList<DependencyInjectionRegistration> registrations)
        {
            // These are the interfaces implemented by more than one scanned class. Example: if A
            // and B both implement IX, both IX registrations are dropped, but A's other interfaces
            // that only A implements stay.
            HashSet<Type> excludes = new HashSet<Type>(registrations
                .GroupBy(registration => registration.InterfaceType)
                .Where(group => group.Count() > 1)
                .Select(group => group.Key));

            List<DependencyInjectionRegistration> includes = new List<DependencyInjectionRegistration>(registrations.Count);

            foreach (var registration in registrations)
            {
                // An excluded interface is left unregistered unless a manual registration supplies
                // it.
                if (excludes.Contains(registration.InterfaceType))
                {
                    continue;
                }

                includes.Add(registration);
            }

            return includes;
        }
    }
}
