/*
 * Holds a domain's settings: which sign-in methods it allows (smart card, FIDO2 key, phone),
 * identity-check and bootstrap options, and comma-joined lists of clearances and other domains.
 * The validator requires a GUID DomainID, a non-blank name and at least one of the three sign-in
 * methods.
 */
namespace EZIDWeb.Shared.Models
{
    public class DBDomainInfo
    {
        public string DomainID { get; set; } = string.Empty;
        public string DomainName { get; set; } = string.Empty;
        public bool SmartCardEnabled { get; set; }
        public bool FIDO2KeyEnabled { get; set; }
        public bool PhoneEnabled { get; set; }
        public bool GovID { get; set; }
        public bool MFAExistingDomain { get; set; }
        public bool ITDeskBootstrap { get; set; }
        public bool ManualIDCheck { get; set; }
        public bool UserMappingEnabled { get; set; }
        public string KeyType { get; set; }
        public bool MFAOtherDomains { get; set; }
        // comma-joined clearance names
        public string ClearanceRequirenments { get; set; } = string.Empty;
        // comma-joined domain IDs whose MFA may bootstrap this domain
        public string AllowedOtherDomains { get; set; } = string.Empty;
    }
}
