namespace EaInfoportT3.enums
{
    /// <summary>
    /// The TLS versions the setup writes to Kestrel:Https:Ssl:Tls; Program matches them by name
    /// against SslProtocols.
    /// </summary>
    public enum TLSenum
    {
        Tls12,
        Tls13
    }
}
