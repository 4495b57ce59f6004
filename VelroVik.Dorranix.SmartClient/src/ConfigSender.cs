/*
 * Reads the SmartClientConfiguration section from the executable's own configuration file when
 * constructed. When run, it sends the configuration through the base sender's SendConfiguration
 * and does no pre- or post-processing of its own.
 */
using System.Configuration;
using VelroVik.Dorranix.SmartClient.Configuration;

namespace VelroVik.Dorranix.SmartClient
{
    public class ConfigSender : BaseSender
    {
        private ClientConfigSection SmartClientConfiguration;
        private ClientConfig clientConfig;
        public ConfigSender()
            : base(true)
        {
            var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            SmartClientConfiguration = configuration.GetSection("SmartClientConfiguration") as ClientConfigSection;
            clientConfig = SmartClientConfiguration.Config;
        }

        protected override bool PreProcessPackage(bool hasVirtual)
        {
            return true;
        }
        /// <summary>
        /// IsRunning is true only while SendConfiguration runs. The boxed result is false when
        /// sending reports failure and true otherwise.
        /// </summary>
        public override object Process(object param)
        {
            IsRunning = true;
            if (!SendConfiguration())
            {
                IsRunning = false;
                return false;
            }
            IsRunning = false;
            return true;
        }
        public override bool PostProcessPackage()
        {
            return true;
        }
    }
}
