using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace SmartClient.Tests
{
    /// <summary>
    /// The gateway stand-in server on the port of the test configuration, with a data folder of its own.
    /// </summary>
    public static class GatewayStandIn
    {
        public const int Port = 18650;
        public const string AsyncUrl = "http://127.0.0.1:18650/GatewayAsyncRequestService.asmx";
        public const string SyncUrl = "http://127.0.0.1:18650/GatewaySyncRequestService.asmx";

        private static Process server;

        static GatewayStandIn()
        {
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => Stop();
        }

        public static string DataFolder { get; private set; }

        public static string ReceivedLog
        {
            get
            {
                string log = Path.Combine(DataFolder, "received.log");
                return File.Exists(log) ? File.ReadAllText(log) : string.Empty;
            }
        }

        /// <summary>
        /// Starts the server with an empty data folder, or empties the folder of the running one.
        /// </summary>
        public static void Start()
        {
            if (server == null || server.HasExited)
            {
                DataFolder = Path.Combine(Path.GetTempPath(), "gateway-standin-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(DataFolder);
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/GatewayServer/bin/Debug/net48/GatewayServer.exe");
                server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Port + " \"" + DataFolder + "\"") { UseShellExecute = false });
                for (int i = 0; i < 100 && !Listening(); i++)
                    Thread.Sleep(100);
            }
            foreach (string file in Directory.GetFiles(DataFolder))
                File.Delete(file);
        }

        /// <summary>
        /// Records that the full configuration of the installation was received before.
        /// </summary>
        public static void HasConfiguration(string installationKey)
        {
            File.WriteAllText(Path.Combine(DataFolder, installationKey + ".cfg"), string.Empty);
        }

        /// <summary>
        /// Leaves a server request file in the data folder.
        /// </summary>
        public static void Request(string file, string content)
        {
            File.WriteAllText(Path.Combine(DataFolder, file), content);
        }

        public static void Stop()
        {
            if (server != null && !server.HasExited)
            {
                server.Kill();
                server.WaitForExit();
            }
        }

        private static bool Listening()
        {
            try
            {
                using (new TcpClient("127.0.0.1", Port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
