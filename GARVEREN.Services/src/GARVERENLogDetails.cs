/*
 * Success flag plus error list; Errors stays null unless a caller assigns one.
 */
using System.Collections.Generic;

namespace GARVEREN.Services
{
    public class GARVERENLogDetails
    {
        public bool Success { get; set; }
        public List<string> Errors { get; set; }
    }
}
