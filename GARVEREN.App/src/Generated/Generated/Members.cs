/*
 * Deletes a member by number through the Python module named Members, which the shared
 * PythonCaller2 loads from the PythonScripts folder beside the running executable.
 */
using DesignData.SDS2.Python;
using System.IO;
using System.Diagnostics;
using System.Dynamic;
using System.Runtime.CompilerServices;

namespace GARVEREN.App.Generated.Generated
{
    public class Members
    {
        private PythonCaller2 _pythonCaller;


        public Members()
        {
            _pythonCaller = PythonCaller2.GetInstance();
            var dir = Directory.GetCurrentDirectory();
            _pythonCaller.Initilize(Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "PythonScripts"));
        }

        
        public void DeleteMember(object memberNumber)
        {
            // If no Members module was loaded, nothing happens.
            _pythonCaller.InvokeVoid("Members", x=>
            {
                x.DeleteMember(memberNumber);
            });
        }
    }
}
