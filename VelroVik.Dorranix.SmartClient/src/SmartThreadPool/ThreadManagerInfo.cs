/*
 * Gives typed access to three integer attributes of a configuration element, each read from and
 * written to the element's own property store by name.
 */
using System.Configuration;

namespace VelroVik.Framework.SmartThreadPool.Configuration
{
    /// <summary>
    /// Thread pool size and the idle time of its threads, in milliseconds.
    /// </summary>
    public class ThreadManagerInfo : ConfigurationElement
    {
        /// <summary>
        /// IsRequired makes loading the configuration fail when the attribute is absent.
        /// </summary>
        [ConfigurationProperty("MaxThreads", IsRequired = true)]
        public int MaxThreads
        {
            get { return (int)this["MaxThreads"]; }
            set { this["MaxThreads"] = value; }
        }

        [ConfigurationProperty("MinThreads", IsRequired = true)]
        public int MinThreads
        {
            get { return (int)this["MinThreads"]; }
            set { this["MinThreads"] = value; }
        }

        [ConfigurationProperty("WorkPause", IsRequired = true)]
        public int WorkPause
        {
            get { return (int)this["WorkPause"]; }
            set { this["WorkPause"] = value; }
        }
    }
}
