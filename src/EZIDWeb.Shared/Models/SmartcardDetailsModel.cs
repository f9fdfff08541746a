/*
 * Describes one smart card: request date, type, serial, the UPNs on its current certificate and
 * FIDO key, a nullable certificate expiry, and a deleted flag.
 */
namespace EZIDWeb.Shared.Models
{
    public class SmartcardDetailsModel
    {
        public DateTime DateRequested { get; set; }
        public string SCType { get; set; }
        public string SerialNumber { get; set; }
        public string CurrentCertUPN { get; set; }
        public DateTime? CurrentCertExpiry { get; set; }
        public string CurrentFIDOUPN { get; set; }
        public bool Deleted { get; set; }
    }
}
