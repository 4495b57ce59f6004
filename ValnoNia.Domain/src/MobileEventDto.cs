/*
 * Plain data holder for a mobile event: an id, an event name and two further integer ids.
 */
namespace ValnoNia.Domain
{
    public class MobileEventDto
    {
        public MobileEventDto()
        {
        }

        public int ID { get; set; }
        public string EventName { get; set; }
        public int MobileVelroVikId { get; set; }
        public int TrackAndTraceId { get; set; }
    }
}
