using System;
using System.Diagnostics;
using System.IO;

namespace SmartClient.Tests
{
    /// <summary>
    /// The console program run as a process from its build folder, with its own configuration and
    /// the sample installations ini.
    /// </summary>
    public static class Console
    {
        /// <summary>
        /// Runs the program to its end and returns what it wrote to standard error.
        /// </summary>
        public static string Run(string arguments)
        {
            string folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../012_VelroVikDorranixSmartClientConso/bin/Debug/net48"));
            ProcessStartInfo start = new ProcessStartInfo("mono", "VelroVik.Dorranix.SmartClientConsole.exe " + arguments)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(start))
            {
                process.OutputDataReceived += (sender, e) => { };
                process.BeginOutputReadLine();
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                return errors;
            }
        }
    }
}
