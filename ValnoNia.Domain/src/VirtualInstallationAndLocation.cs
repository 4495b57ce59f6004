/*
 * Defines a virtual installation, keyed by a string and a Guid tag and holding an untyped list of
 * virtual locations, and a virtual location with a name, a tag and a link back to its
 * installation. Both Clone overrides only call the base Clone.
 */
using System;
using System.Collections;

namespace ValnoNia.Domain
{
    [Serializable()]
    public class VirtualInstallation : GenericEntity
    {
        public virtual string InstallationKey { get; set; }

        public virtual Guid Tag { get; set; }

        /// <summary>
        /// Not initialized here, so it reads null until it is assigned.
        /// </summary>
        public virtual IList VirtualLocations { get; set; }

        public override object Clone()
        {
            return base.Clone();
        }
    }

    [Serializable()]
    public class VirtualLocation : GenericEntity
    {
        public virtual string Name { get; set; }

        public virtual Guid Tag { get; set; }

        public virtual VirtualInstallation VirtualInstallation { get; set; }

        public override object Clone()
        {
            return base.Clone();
        }
    }
}
