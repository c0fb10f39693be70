// Stand-in for the host's Python bridge: it hands on to pythonnet with the machine's libpython. The interpreter starts on
// first use; the interpreter's lock is taken for each use of a Python object and is free between uses, so any thread may
// call, and pythonnet's own handler can shut the interpreter down when the process exits.
using System;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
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
                    PythonEngine.BeginAllowThreads();
                }
            }

            using (Py.GIL()) return new Locked(Py.Import(name));
        }

        /// <summary>A Python object whose every use holds the interpreter's lock; what it hands back is wrapped alike.</summary>
        private sealed class Locked : DynamicObject
        {
            private readonly PyObject target;

            public Locked(PyObject target) => this.target = target;

            private static object Wrap(object value) => value is PyObject python ? new Locked(python) : value;

            private static object[] Unwrap(object[] args) => args.Select(arg => arg is Locked locked ? locked.target : arg).ToArray();

            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                using (Py.GIL())
                {
                    var found = target.TryGetMember(binder, out result);
                    result = Wrap(result);
                    return found;
                }
            }

            public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
            {
                using (Py.GIL())
                {
                    var found = target.TryInvokeMember(binder, Unwrap(args), out result);
                    result = Wrap(result);
                    return found;
                }
            }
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
