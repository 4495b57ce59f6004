/*
 * Flat serializable entity holding an actor id, an optional submit date and two free-text fields
 * for search and receiver info.
 */
using System;

namespace ValnoNia.Domain
{

    [Serializable]
    public class SlenderShipmentToday : GenericEntity
    {
        public virtual int ActorId { get; set; }
        public virtual DateTime? SubmitDate { get; set; }
        public virtual string SearchInfo { get; set; }
        public virtual string ReceiverInfo { get; set; }
    }

}
