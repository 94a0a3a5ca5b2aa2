namespace Network_Tester
{
    /// <summary>
    /// Public address details of this machine, as told by the service named in Source.
    /// </summary>
    public class IPInfo
    {
        public IPInfo( string ip, string source )
        {
            IP = ip;
            Source = source;
        }

        public string IP { get; }
        public string Source { get; }
        public string Hostname { get; set; }
        public string Org { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string Country { get; set; }
        public string Zip { get; set; }
    }
}
