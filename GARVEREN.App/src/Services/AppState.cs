/*
 * Holds runtime state: UI theme, SDS2 process ID, and standalone flag.
 */
using SDS2.Plugin.UI.Themes;

namespace GARVEREN.App.Services
{
    public class AppState
    {
        public Themes Theme { get; set; }
        public int SDS2ProcessID { get; set; }
        public bool RunningStandalone { get; set; }
    }
}
