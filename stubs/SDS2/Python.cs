// Stand-in for the host's Python bridge: it hands on to pythonnet with the machine's libpython. The interpreter starts on
// first use and keeps the lock of the thread that started it.
using System;
using System.Diagnostics;
using Python.Runtime;

namespace DesignData.SDS2.Python
{
    public static class Module
    {
        private static readonly object Gate = new object();

        public static dynamic Import(string name)
        {
            lock (Gate)
            {
                if (!PythonEngine.IsInitialized)
                {
                    var (library, home) = LocatePython();
                    Runtime.PythonDLL ??= library;
                    PythonEngine.PythonHome = home;
                    PythonEngine.Initialize();
                }
            }

            return Py.Import(name);
        }

        /// <summary>The shared library and prefix of the machine's python3, unless PYTHONNET_PYDLL names the library.</summary>
        private static (string library, string home) LocatePython()
        {
            var info = new ProcessStartInfo("python3", "-c \"import os,sys,sysconfig;print(os.path.join(sysconfig.get_config_var('LIBDIR'),sysconfig.get_config_var('INSTSONAME')));print(sys.base_prefix)\"")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            using (var process = Process.Start(info))
            {
                var lines = process.StandardOutput.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
                process.WaitForExit();
                return (lines[0].Trim(), lines[1].Trim());
            }
        }
    }
}
