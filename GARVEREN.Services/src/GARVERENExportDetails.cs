/*
 * Adds exported bytes and three version numbers to the log result, all as plain settable
 * properties.
 */
namespace GARVEREN.Services
{
    public class GARVERENExportDetails: GARVERENLogDetails
    {
        public byte[] ExportData { get; set; }
        public int VersionMajor { get; set; }
        public int VersionMinor { get; set; }
        public int VersionBuild { get; set; }
    }
}
