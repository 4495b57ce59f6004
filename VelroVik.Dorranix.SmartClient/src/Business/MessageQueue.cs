/*
 * Reads and updates queued data in the local database. Each public method runs one process or
 * query inside a ProcessManager business flow and hands the result out through a captured local.
 * Dequeue and DequeueNewStatuses fetch batches of shipments and status rows. Enqueue calls
 * UpdateUploaded on the sent list, making up to three attempts. The remaining methods read the
 * installation row and the actor time zones.
 */
using System;
using System.Collections.Generic;
using VelroVik.Framework.Business;
using ValnoNia.Domain;
using ValnoNia.Domain.Dto;
using VelroVik.Dorranix.SmartClient.Processes;
using NHibernate.Criterion;
using VelroVik.Framework.Business.Command;
using VelroVik.Dorranix.SmartClient.Commands;
using System.Threading;

namespace VelroVik.Dorranix.SmartClient.Business
{
    public class MessageQueue : DataSource
    {
        private const string INSTALLATIONKEY = "InstallationID";

        public MessageQueue(string connectionString)
            : base(connectionString)
        {

        }

        /// <summary>
        /// The captured local carries the process result out of the delegate. It stays null unless
        /// the delegate assigns it.
        /// </summary>
        public IList<ValnoNia.Domain.Shipment> Dequeue(int maxBatchSize)
        {
            IList<ValnoNia.Domain.Shipment> shipments = null;
            ProcessManager.ExecuteBusinessFlow(delegate()
                {
                    DequeueProcess process = new DequeueProcess();
                    shipments = process.DequeShipments(maxBatchSize);
                });
            return shipments;
        }

        /// <summary>
        /// Returns clones of the dequeued status rows. Each clone points at a new Shipment that
        /// holds only Id, ClientId and EsUid, so callers get objects separate from the ones the
        /// query loaded.
        /// </summary>
        public List<ValnoNia.Domain.GenericEntity> DequeueNewStatuses(int maxBatchSize, int statusId, bool hasVirtual)
        {
            List<ValnoNia.Domain.GenericEntity> result = new List<GenericEntity>();
            ProcessManager.ExecuteBusinessFlow(delegate()
            {
                DequeUpdatedShipmentsProccess updshp = new DequeUpdatedShipmentsProccess();
                var coll = updshp.DequeTopNewStatuses(maxBatchSize, hasVirtual);
                foreach (ShipmentStatusHistory status in coll)
                {
                    status.OldId = status.Id;
                    ShipmentStatusHistory statusClone = (ShipmentStatusHistory)status.Clone();
                    ValnoNia.Domain.Shipment shp = new ValnoNia.Domain.Shipment();
                    shp.Id = status.TheGenericEntity.Id; 
                    // ClientId is filled from the entity's Id. The as-cast for EsUid relies on
                    // every status belonging to a Shipment, since any other entity type would give
                    // null there.
                    shp.ClientId = status.TheGenericEntity.Id; 
                    shp.EsUid = (status.TheGenericEntity as ValnoNia.Domain.Shipment).EsUid;
                    statusClone.TheGenericEntity = shp;
                    result.Add(statusClone);
                }
            });
            return result;
        }
        /// <summary>
        /// Retries UpdateUploaded up to three times. After each failure the counter drops, the
        /// thread sleeps counter times 100 ms and the error is logged, giving sleeps of 200, 100
        /// and 0 ms. After the third failure the method returns false.
        /// </summary>
        public bool Enqueue(List<ShipmentSmcReturn> sendedList, bool isConfig, bool isReset = false)
        {
            int maxRetryCounter = 3;
            while (maxRetryCounter != 0)
            {
                try
                {
                    ProcessManager.ExecuteBusinessFlow(delegate()
                    {
                        ProcessAfterUpdate process = new ProcessAfterUpdate();
                        process.UpdateUploaded(sendedList,isConfig, isReset);
                    });
                    return true;
                }
                catch (Exception ex)
                {
                    maxRetryCounter--;
                    Thread.Sleep(maxRetryCounter * 100);
                    Exception befEx = new Exception("Current installation - retry reset flag for uploaded data failede for " + maxRetryCounter + " times ", ex);
                    ExceptionLogger.Instance.AddError(befEx, "Current installation");
                }
            }
            return false;
        }

        /// <summary>
        /// Scans every Installation row in memory for the InstallationID key and returns a clone of
        /// the first match. If none matches, the local stays null and the Clone call throws
        /// NullReferenceException.
        /// </summary>
        public ValnoNia.Domain.Installation GetInstallation()
        {
            ValnoNia.Domain.Installation currentInstalation = null;

            ProcessManager.ExecuteBusinessFlow(delegate()
                {
                    foreach (Installation installation in Process.GetObjectList<Installation>())
                    {
                        if (installation.Key.Equals(INSTALLATIONKEY))
                        {
                            currentInstalation = installation;
                            return;
                        }
                    }

                });

            return (Installation)currentInstalation.Clone();
        }

        /// <summary>
        /// Each time-zone reader creates a new TimeZoneDetectorProcess inside its own flow and
        /// returns its result unchanged.
        /// </summary>
        public List<ActorTimeZone> GetAllTimeZones()
        {
            List<ActorTimeZone> result = null;
            ProcessManager.ExecuteBusinessFlow(delegate()
            {
                result = new TimeZoneDetectorProcess().GetAll();
            });
            return result;
        }

        public ActorTimeZone GetTimeZonebyActor(int actorId)
        {
            ActorTimeZone result = null;
            ProcessManager.ExecuteBusinessFlow(delegate()
            {
                result = new TimeZoneDetectorProcess().GetByActor(actorId);
            });
            return result;
        }

        public List<ActorTimeZone> GetTimeZonesByActors(List<int> actorIds)
        {
            List<ActorTimeZone> result = null;
            ProcessManager.ExecuteBusinessFlow(delegate()
            {
                result = new TimeZoneDetectorProcess().GetByActors(actorIds);
            });
            return result;
        }
    }
}
