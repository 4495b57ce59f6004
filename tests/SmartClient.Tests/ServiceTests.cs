using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace SmartClient.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// Polls every 100 ms for up to 600 tries, about a minute, and returns the condition's
        /// final value, so a timeout reads as false.
        /// </summary>
        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 600 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        [Fact]
        public void TheServiceUnderMonoServiceSendsThePendingShipmentsAndStopsOnSigterm()
        {
            Database.Reload();
            GatewayStandIn.Start();
            string folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../VelroVik.Dorranix.SmartClientService/bin/Debug/net48"));
            // A unique name per run ties the lock file checked at the end to this run's service
            // only.
            string lockFile = Path.Combine(Path.GetTempPath(), "smartclient-service-" + Guid.NewGuid().ToString("N") + ".lock");

            Process.Start("mono-service", "-d:" + folder + " -l:" + lockFile + " " + Path.Combine(folder, "VelroVik.Dorranix.SmartClientService.exe")).WaitForExit();
            Assert.True(WaitFor(() => GatewayStandIn.ReceivedLog.Contains("GatewayAsyncRequestService VSHP 4711 2 ")));
            // The second round sends shipment 4, queued again by its status of type 9; by then
            // the service has started.
            Assert.True(WaitFor(() => GatewayStandIn.ReceivedLog.Contains("GatewayAsyncRequestService VSHP 4711 1 Shipment:0/4@")));
            string pid = File.ReadAllText(lockFile).Trim();
            Process.Start("kill", "-TERM " + pid).WaitForExit();

            // mono-service removes its lock file when the service has stopped.
            Assert.True(WaitFor(() => !File.Exists(lockFile) && !Directory.Exists("/proc/" + pid)));
        }
    }
}
