/*
 * Holds the ids and key of a virtual installation for an actor client, and an enum of blacklist
 * kinds.
 */
namespace ValnoNia.Domain.Dto
{
    public class VirtualInstallationDto
    {
        public int ActorClientID { get; set; }
        public int VirtualnstallationID { get; set; }

        public int VirtualLocationID { get; set; }

        public int VirtualActorID { get; set; }

        public string VirtualKey { get; set; }
    }

    /// <summary>
    /// With no explicit values, the members are 0, 1 and 2 in declaration order.
    /// </summary>
    public enum InstallationBlackListType
    {
        DeniedInstallation,
        DeniedIp,
        PermitedInstallationOnDeniedIp
    }
}
