/*
 * Empty GenericEntity subclass that adds no members beyond the base.
 */
namespace ValnoNia.Domain.StatusesConsolidation
{
    public class ConsolidationPackForReturnData : GenericEntity
    {
    }
}
