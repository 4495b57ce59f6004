/*
 * Holds an actor's client id together with a time zone id string.
 */
namespace ValnoNia.Domain.Dto
{
    public class ActorTimeZone
    {
        public ActorTimeZone() { }

        public int ActorClientId { get; set; }
        public string TimeZoneId { get; set; }
    }
}
