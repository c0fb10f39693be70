/*
 * Opens the import or export help page in the system browser. It prefers the online copy, then a
 * local copy under the data directory, then the online home page.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using DesignData.SDS2.Database;

namespace GARVEREN.App.Utils
{
    static class Utils
    {
        public static async Task OpenHelp(bool openImport)
        {
            string name = openImport ? "garveren-import" : "garveren-export";
            var http = new HttpClient { BaseAddress = new Uri("https://help.vendor.example/main/Toolbox/") };
            // A network failure leaves the response null, so the local copy is tried.
            HttpResponseMessage response = null;
            try { response = await http.GetAsync($"{name}.htm"); }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException) { }
            // The online page is used only when a response arrived and its request URI lacks
            // pagenotfound. A null response makes the comparison null rather than false, so it
            // falls through to the local copy.
            if (response?.RequestMessage?.RequestUri?.ToString().ToLower().Contains("pagenotfound") == false)
            {
                System.Diagnostics.Process.Start("explorer.exe", "https://help.vendor.example/main/Toolbox/" + name + ".htm");
            }
            else
            {
                if (File.Exists(DataDirectory.Default + "/Help/Toolbox/" + name + ".htm"))
                {
                    System.Diagnostics.Process.Start("explorer.exe", DataDirectory.Default + "/Help/Toolbox/" + name + ".htm");
                }
                else
                {
                    // This is the last resort when neither the online page nor the local page is
                    // available.
                    System.Diagnostics.Process.Start("explorer.exe", "https://help.vendor.example/main/home.htm");
                }
            }
        }
    }
}
