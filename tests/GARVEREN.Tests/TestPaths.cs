/*
 * Walks up from the test run's base directory one parent at a time and returns the first folder
 * that contains GARVEREN.sln.
 */
using System.IO;

namespace GARVEREN.Tests
{
    internal static class TestPaths
    {
        /// <summary>The checkout's root: the folder that holds GARVEREN.sln.</summary>
        public static string Root
        {
            get
            {
                var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "GARVEREN.sln"))) dir = dir.Parent;
                return dir.FullName;
            }
        }
    }
}
