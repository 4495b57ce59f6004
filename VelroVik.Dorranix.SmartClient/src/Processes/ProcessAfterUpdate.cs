/*
 * Runs UpdateUploadedCommand for a list of shipment returns, with flags for configuration and
 * reset mode, and returns its boolean Result.
 */
using System.Collections.Generic;
using VelroVik.Framework.Business;
using ValnoNia.Domain.Dto;
using System.Threading;
using System.Globalization;
using VelroVik.Dorranix.SmartClient.Commands;

namespace VelroVik.Dorranix.SmartClient.Processes
{
    public class ProcessAfterUpdate : CrudProcess<object>
    {
        public ProcessAfterUpdate()
        {
            // The culture is set on the thread that constructs the process and stays in force
            // there afterwards, so formatting on that thread follows en-US.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
        }
        public bool UpdateUploaded(List<ShipmentSmcReturn> ids, bool isConfig,bool isReset=false)
        {
            return base.ExecuteCommand<UpdateUploadedCommand>(new UpdateUploadedCommand(ids, isConfig, isReset)).Result;
        }
    }
}
