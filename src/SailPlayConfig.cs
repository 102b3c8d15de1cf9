/*
 * Holds the connection settings that LoginClient reads. Server is the base URI for every
 * RestClient, and the other three become the login query parameters.
 */
using Clients.SailPlay.Interfaces;

namespace Clients.SailPlay
{
    public class SailPlayConfig : ISailPlayConfig
    {
        public string Server { get; set; }
        public string PinCode { get; set; }
        public string StoreDepartmentId { get; set; }
        public string StoreDepartmentKey { get; set; }
    }
}
