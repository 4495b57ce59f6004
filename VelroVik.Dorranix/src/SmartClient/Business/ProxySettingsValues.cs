/*
 * A mutable name/value pair for one proxy setting. The command builds these from lines of a
 * settings file. The helper looks them up by exact Name, for example "ProxyPortHTTP", to configure
 * a web service proxy.
 */
namespace VelroVik.Dorranix.SmartClient.Business
{
    public class ProxySettingsValues
    {
        private string name;
        private string value;

        public ProxySettingsValues()
        {
        }

        public ProxySettingsValues(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        public virtual string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        public virtual string Value
        {
            get
            {
                return this.value;
            }

            set
            {
                this.value = value;
            }
        }
    }
}
