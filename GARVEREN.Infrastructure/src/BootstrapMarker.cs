/*
 * An internal sealed class with no members, fields or behavior of its own.
 */
namespace GARVEREN.Infrastructure
{
  internal sealed class BootstrapMarker
  {
  }
}
