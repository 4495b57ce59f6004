/*
 * Address subtype whose Clone makes a memberwise copy that, unlike GenericEntity.Clone, keeps the
 * Id.
 */
namespace ValnoNia.Domain
{
    using System;

    [Serializable]
    public class SenderAddress : Address
    {
        public override object Clone()
        {
            return this.MemberwiseClone();
        }

    }
}
