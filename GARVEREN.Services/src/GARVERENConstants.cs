/*
 * Shared string constants: short codes, a separator, a spreadsheet file name and two element
 * labels. Being const, their values are compiled into every caller.
 */
namespace GARVEREN.Services
{
    public class GARVERENConstants
    {
        public const string NODE = "N";
        public const string MATERIAL = "M";

        public const string CROSSSECTION = "CS";
        public const string POINTCONNECTION = "B";

        public const string SEPARATOR = "|";
        public const string SAFEXCELFILENAME = "some_garveren_file.xlsx";
        public const string COLUMN = "Column";
        public const string BEAM = "Beam";
    }
}
