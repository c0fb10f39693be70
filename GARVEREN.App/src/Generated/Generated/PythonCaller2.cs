/*
 * Loads each file in a folder as a named Python module and runs caller code against a module
 * chosen by name. GetInstance returns one shared object, Initilize fills the module table only on
 * its first call, and Invoke or InvokeVoid pass the found module to a delegate, returning default
 * or doing nothing for unknown names.
 */
using DesignData.SDS2.Python;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;

namespace GARVEREN.App.Generated.Generated
{
    public class PythonCaller2
    {
        private static PythonCaller2 _instance;
        /// <summary>
        /// Key - file name, Value - Python Module
        /// </summary>
        Dictionary<string, dynamic> _modules;
        bool _hasInited;

        private PythonCaller2()
        {
            _modules = new();
        }
        public static PythonCaller2 GetInstance()
        {
            return _instance ?? (_instance = new PythonCaller2());
        }

        public void Initilize(string folderPath)
        {
            // Later calls return at once, even with a different folder.
            if (_hasInited)
                return;
            _hasInited = true;

            dynamic sys = Module.Import("sys");
            dynamic types = Module.Import("types");
            dynamic builtins = Module.Import("builtins");
            var files = Directory.GetFiles(folderPath);
            foreach (var file in files)
            {
                // The file name minus .py becomes the module name, so Members.py maps to Members.
                var moduleName = Path.GetFileName(file).Replace(".py", "");

                dynamic dymod = types.ModuleType(moduleName);
                var source = File.ReadAllText(file);

                // Executing the source into the new module and registering it in sys.modules lets
                // Module.Import find it by name.
                builtins.exec(source, dymod.__dict__);
                sys.modules.__setitem__(moduleName, dymod);
                dynamic module = Module.Import(moduleName);
                if (!_modules.ContainsKey(moduleName))
                    _modules.Add(moduleName, module);
            }
        }
        public T Invoke<T>(string module, Func<dynamic, T> method)
        {
            if (_modules.ContainsKey(module))
            {
                return method.Invoke(_modules[module]);
            }
            else
                return default(T);
        }
        public void InvokeVoid(string module, Action<dynamic> method)
        {
            if (_modules.ContainsKey(module))
            {
                method.Invoke(_modules[module]);
            }
        }
    }
}
