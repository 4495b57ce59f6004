/*
 * Abstract base that keeps the ProviderData given at construction; the parameterless constructor
 * leaves it null.
 */
using VelroVik.Framework.Common.Helpers;
using VelroVik.Framework.Settings;

namespace VelroVik.Framework.Configuration
{
    public abstract class Provider
    {
        protected readonly ProviderData settings;

        public Provider() : this(null)
        {
            
        }

        public Provider(ProviderData settings)
        {
            this.settings = settings;
        }
    }

}
