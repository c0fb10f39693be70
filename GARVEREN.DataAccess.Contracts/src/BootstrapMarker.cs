/*
 * An empty sealed internal class with no members or behaviour.
 */
namespace GARVEREN.DataAccess.Contracts
{
    internal sealed class BootstrapMarker
    {
    }
}
