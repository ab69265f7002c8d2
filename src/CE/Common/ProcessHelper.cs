using System.Diagnostics;

namespace CE.Common
{
    public static class ProcessHelper
    {
        /// <summary>
        /// Runs a program, waits for it and returns true when it exits with 0.
        /// </summary>
        public static bool Execute(string fileName, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                return process.ExitCode == 0;
            }
        }
    }
}
