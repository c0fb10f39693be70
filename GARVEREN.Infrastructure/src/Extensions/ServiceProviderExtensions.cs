/*
 * Typed wrapper that casts the result of IServiceProvider.GetService to T; an unregistered
 * reference type gives null.
 */
using System;

namespace GARVEREN.Infrastructure.Extensions
{
  public static class ServiceProviderExtensions
  {
    public static T GetService<T>(this IServiceProvider serviceProvider)
    {
      return (T)serviceProvider.GetService(typeof(T));
    }
  }
}
