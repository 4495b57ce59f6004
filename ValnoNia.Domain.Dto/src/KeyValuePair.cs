namespace ValnoNia.Domain.Dto
{
    /// <summary>
    /// A settable key and value, as a class so that a missing pair reads as null.
    /// </summary>
    public class KeyValuePair<TKey, TValue>
    {
        public KeyValuePair() { }

        public TKey Key { get; set; }
        public TValue Value { get; set; }
    }
}
