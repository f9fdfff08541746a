/*
 * Bundles a domain's settings with its bootstrap admins and CAs so they can be validated together.
 */
using CyretroUIShared;

namespace EZIDWeb.Shared.Models
{
    public class DomainDetailsModel
    {
        public DBDomainInfo DomainSettings { get; set; } = new();
        public List<Owner> BootstrapAdmins { get; set; } = new();
        public List<DBDomainCAsModel> CAs { get; set; } = new();
    }
}
