namespace EaInfoportT3.Services.Notification
{
    /// <summary>
    /// A key with the values grouped under it.
    /// </summary>
    public class KeyValues<TKey, TValue>
    {
        public KeyValues(TKey key, TValue values)
        {
            Key = key;
            Values = values;
        }

        public TKey Key { get; }
        public TValue Values { get; }
    }
}
