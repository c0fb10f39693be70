// Stand-in for the host's localisation namespace, which 003 and 009 import; they call nothing in it.
namespace DesignData.SDS2.i18n
{
    internal static class Localization
    {
    }
}
