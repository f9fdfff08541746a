/*
 * Holds one certificate authority set up for a domain; the validator requires an https agent URL
 * and fills in DomainID.
 */
namespace EZIDWeb.Shared.Models
{
    public class DBDomainCAsModel
    {
        public string AgentURL { get; set; } = string.Empty;
        public string CAName { get; set; } = string.Empty;
        public string TemplateName { get; set; } = string.Empty;
        public string DomainID { get; set; } = string.Empty;
    }
}
