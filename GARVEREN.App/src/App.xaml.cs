using System.Reflection;
using System.Windows;
using DesignData.SDS2.HybridPlugins.Services;
using GARVEREN.App.Services;
using GARVEREN.App.ViewModels;
using GARVEREN.App.Views;

namespace GARVEREN.App
{
    /// <summary>
    /// The program the detailing host launches: it shows the export window for the job the host has open.
    /// </summary>
    public partial class App : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            var appSettings = new AppSettings { MajorVersion = version.Major, MinorVersion = version.Minor };
            var viewModel = new ExportViewModel(new AppState(), new SDS2InfoService(), appSettings, new PluginData());
            new ExportWindow { DataContext = viewModel }.Show();
        }
    }
}
