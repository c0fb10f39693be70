/*
 * Plain settable holder for four integer counts; nothing here computes or checks them.
 */
namespace GARVEREN.Services
{
    public class GARVERENMemberInformation
    {
        public int NodeCount { get; set; }
        public int MaterialCount { get; set; }
        public int CrossSectionCount { get; set; }
        public int PointCount { get; set; }
    }
}
