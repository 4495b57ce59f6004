/*
 * Passes a start and end date to ResetUploadedCommand through the base ExecuteCommand and returns
 * the integer its named query produced.
 */
namespace VelroVik.Dorranix.SmartClient.Processes
{
    using System;
    using VelroVik.Framework.Business;
    using VelroVik.Dorranix.SmartClient.Commands;

    public class ResetUploadedProcess : CrudProcess<object>
    {
        public int ResetUploaded(DateTime startDate,DateTime endDate)
        {
            return base.ExecuteCommand<ResetUploadedCommand>(new ResetUploadedCommand(startDate,endDate)).Result;
        }
    }
}
