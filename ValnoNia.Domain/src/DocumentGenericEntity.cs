/*
 * Adds nothing to GenericEntity beyond the Serializable mark and an empty constructor.
 */
using System;

namespace ValnoNia.Domain
{
    [Serializable()]
    public class DocumentGenericEntity : GenericEntity
    {
        public DocumentGenericEntity()
        {
        }
    }
}
