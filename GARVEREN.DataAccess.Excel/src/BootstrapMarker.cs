/*
 * Declares an empty sealed internal class that holds no state or behavior.
 */
namespace GARVEREN.DataAccess.Excel
{
    internal sealed class BootstrapMarker {

        public BootstrapMarker() { }

    }
}
