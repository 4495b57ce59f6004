/*
 * Pairs a long id with a client id that is nullable, so the client may be missing.
 */
namespace ValnoNia.Domain.Dto
{
    public class ChodShipmentDto
    {
        public int? ClientID { get; set; }

        public long ChodID { get; set; }
    }
}
