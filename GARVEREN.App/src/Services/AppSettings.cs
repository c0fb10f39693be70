/*
 * Holds a major and minor version number as integers.
 */
namespace GARVEREN.App.Services
{
    public class AppSettings
    {
        public int MajorVersion { get; set; }
        public int MinorVersion  { get; set; }
    }
}
