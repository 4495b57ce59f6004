// Stand-in for the gateway servers: the work behind each call, recorded in the data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using ValnoNia.Domain;
using VelroVik.Dorranix.Ca.TransactionData;
using VelroVik.Dorranix.SmartClientWire;

namespace GatewayServer
{
    /// <summary>
    /// Logs what it receives to received.log and answers from the request files a user leaves in
    /// the data folder: key.reupload, key.reupload-partial (one virtual installation key a line)
    /// and key.reset (yyyy-MM-dd;yyyy-MM-dd).
    /// </summary>
    public class Gateway
    {
        private readonly string folder;

        public Gateway(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        public object Invoke(string service, string operation, XmlElement argument, out Type resultType)
        {
            resultType = typeof(bool);
            switch (operation)
            {
                case "Init":
                    return true;
                case "ProcessPackage":
                    bool read = ProcessPackage(service, Program.Read<BinaryTransactionPackage>(argument));
                    if (service == "GatewaySyncRequestService")
                        return read;
                    resultType = null;
                    return null;
                case "CheckIfHasToBeUpdated":
                    return CheckIfHasToBeUpdated(Program.Read<BinaryTransactionPackage>(argument).PackageIdentification);
                case "CheckIfHasToBeUpdatedPartially":
                    resultType = typeof(List<string>);
                    string partial = RequestFile(Program.Read<BinaryTransactionPackage>(argument).PackageIdentification.InstallationKey, ".reupload-partial");
                    return File.Exists(partial) ? File.ReadAllLines(partial).Where(x => x.Trim().Length > 0).ToList() : new List<string>();
                case "ShouldResetClient":
                    resultType = typeof(ResetRangeResponse);
                    return ShouldResetClient(Program.Read<string>(argument));
                case "ClientResetResponse":
                    ClientResetResponse(Program.Read<ResetRangeRequest>(argument));
                    resultType = null;
                    return null;
                default:
                    throw new InvalidOperationException("Unknown operation " + operation);
            }
        }

        private bool ProcessPackage(string service, BinaryTransactionPackage package)
        {
            PackageIdentification identification = package.PackageIdentification;
            List<GenericEntity> entities;
            try
            {
                entities = package.GetDetailObject().Transactions;
            }
            catch (Exception ex)
            {
                Log(service, identification.TransactionType + " " + identification.InstallationKey + " unreadable: " + ex.Message);
                return false;
            }
            Log(service, identification.TransactionType + (identification.HasAllConfigs ? "(all)" : string.Empty) + " " + identification.InstallationKey + " " + entities.Count + " " + string.Join(" ", entities.Select(Describe)));

            if (identification.TransactionType == PackageType.CFG)
                File.WriteAllText(RequestFile(identification.InstallationKey, ".cfg"), DateTime.Now.ToString("s"));
            if (identification.TransactionType == PackageType.CFG || identification.HasAllConfigs)
                File.Delete(RequestFile(identification.InstallationKey, ".reupload"));
            else if (identification.TransactionType == PackageType.VCFG)
                File.Delete(RequestFile(identification.InstallationKey, ".reupload-partial"));
            return true;
        }

        private bool CheckIfHasToBeUpdated(PackageIdentification identification)
        {
            if (identification.TransactionType == PackageType.Clientversion)
                return !File.Exists(RequestFile(identification.InstallationKey, ".cfg"));
            return File.Exists(RequestFile(identification.InstallationKey, ".reupload"));
        }

        private ResetRangeResponse ShouldResetClient(string installationKey)
        {
            ResetRangeResponse response = new ResetRangeResponse { InstallationKey = installationKey, ServerId = 1 };
            string reset = RequestFile(installationKey, ".reset");
            if (File.Exists(reset))
            {
                string[] dates = File.ReadAllText(reset).Trim().Split(';');
                response.ShouldReset = true;
                response.DateStart = DateTime.ParseExact(dates[0], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                response.DateEnd = DateTime.ParseExact(dates[1], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            return response;
        }

        private void ClientResetResponse(ResetRangeRequest request)
        {
            if (request.Success)
                File.Delete(RequestFile(request.InstallationKey, ".reset"));
            Log("GatewayAsyncRequestService", "ClientResetResponse " + request.InstallationKey + " ServerId=" + request.ServerId + " Success=" + request.Success);
        }

        /// <summary>
        /// An entity as its type and Id/ClientId (a shipment with its submit date), an error as its
        /// message, a virtual configuration as its key and graphs.
        /// </summary>
        private static string Describe(GenericEntity entity)
        {
            DorranixException error = entity as DorranixException;
            if (error != null)
                return "DorranixException[" + error.ExceptionType + ": " + error.Message + "]";
            VirtualConfigurationGraph graph = entity as VirtualConfigurationGraph;
            if (graph != null)
                return "VirtualConfigurationGraph[" + graph.VirtualInstallationKey + ": " + string.Join(" ", graph.VirtualGraphs.Select(Describe)) + "]";
            Shipment shipment = entity as Shipment;
            if (shipment != null)
                return "Shipment:" + shipment.Id + "/" + shipment.ClientId + "@" + string.Format("{0:s}", shipment.SubmitDate);
            PropertyInfo clientId = entity.GetType().GetProperty("ClientId") ?? entity.GetType().GetProperty("OldId");
            return entity.GetType().Name + ":" + entity.Id + "/" + (clientId == null ? null : clientId.GetValue(entity, null));
        }

        private string RequestFile(string installationKey, string extension)
        {
            return Path.Combine(folder, installationKey + extension);
        }

        private void Log(string service, string line)
        {
            File.AppendAllText(Path.Combine(folder, "received.log"), DateTime.Now.ToString("s") + " " + service + " " + line + Environment.NewLine);
        }
    }
}
