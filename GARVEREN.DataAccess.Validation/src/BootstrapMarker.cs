/*
 * Declares an empty internal sealed class with no members or behavior.
 */
namespace GARVEREN.DataAccess.Validation
{
    internal sealed class BootstrapMarker
    {
    }
}
