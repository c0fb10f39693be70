/*
 * Declares an empty internal sealed class with no members or behavior.
 */
namespace GARVEREN.DataAccess.Implementation
{
	internal sealed class BootstrapMarker
	{
	}
}
