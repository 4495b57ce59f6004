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
        private static readonly string Folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../VelroVik.Dorranix.SmartClientConsole/bin/Debug/net48"));

        /// <summary>
        /// Runs the program to its end, from its build folder or the given one, and returns what it
        /// wrote to standard error.
        /// </summary>
        public static string Run(string arguments, string folder = null)
        {
            folder = folder ?? Folder;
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

        /// <summary>
        /// A copy of the build folder whose configuration names the gateway by another host.
        /// </summary>
        public static string CopyWithGatewayHost(string host)
        {
            string copy = Path.Combine(Path.GetTempPath(), "console-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(copy);
            foreach (string file in Directory.GetFiles(Folder))
                File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
            string config = Path.Combine(copy, "VelroVik.Dorranix.SmartClientConsole.exe.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1:" + GatewayStandIn.Port, host + ":" + GatewayStandIn.Port));
            return copy;
        }
    }
}
