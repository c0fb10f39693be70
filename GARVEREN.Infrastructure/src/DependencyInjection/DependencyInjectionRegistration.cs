/*
 * Pairs an interface type with a class type; the constructor throws
 * StructuralAnalysisFormatException when either is null, the first is not an interface or the
 * second is not a class.
 */
using System;

namespace GARVEREN.Infrastructure.DependencyInjection
{
  internal sealed class DependencyInjectionRegistration
  {
    public DependencyInjectionRegistration(Type interfaceType, Type implementationType)
    {
      InterfaceType = Guard.IsInterface(interfaceType, nameof(interfaceType));
      ImplementationType = Guard.IsClass(implementationType, nameof(implementationType));
    }

    public Type InterfaceType { get; }
    public Type ImplementationType { get; }
  }
}
