/*
 * Wraps three configuration commands, running each through the base ExecuteCommand and returning
 * its Result flag. They cover flag propagation in the configuration tree, whether anything awaits
 * upload, and whether any actor has a virtual installation.
 */
namespace VelroVik.Dorranix.SmartClient.Processes
{
    using VelroVik.Framework.Business;
    using VelroVik.Dorranix.SmartClient.Commands;
    using ValnoNia.Domain;

    public class ConfigurationProcess : CrudProcess<Installation>
    {
      public bool UpdateConfig()
      {
          return base.ExecuteCommand<UpdateConfigTree>(new UpdateConfigTree()).Result;
      }

      public bool IsSomethingToUpload()
      {
           return base.ExecuteCommand<ExistsDataToUpload>(new ExistsDataToUpload()).Result;
      }

        public bool CheckIsVirtual()
        {
            return base.ExecuteCommand<CheckVirtual>(new CheckVirtual()).Result;
        }
    }
}
