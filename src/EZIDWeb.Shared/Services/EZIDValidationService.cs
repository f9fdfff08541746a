/*
 * Checks a domain's settings and CAs and returns the first failure as an unsuccessful
 * APIResultModel with a user-facing message, or else a success result. ValidateDomainDetails runs
 * its checks in a fixed order and, only when smart cards are enabled, passes each CA to
 * ValidateDomainCA. That method also writes the domain's ID onto each CA it accepts, so the CA
 * objects change during validation.
 */
using EZIDWeb.Shared.Models;
using SSHManWeb.Shared.Models;
using SSHManWeb.Shared.Services;

namespace EZIDWeb.Shared.Services
{
    public static class EZIDValidationService
    {
        // EZCA CAs are reached through the portal and need no template name
        private const string EZCAPortalURL = "https://portal.certservice.example";

        public static APIResultModel ValidateDomainDetails(DomainDetailsModel domain)
        {
            var settings = domain.DomainSettings;
            if (!FormatCheckerService.IsGuid(settings.DomainID))
            {
                return new APIResultModel(false, "Error: The domain ID must be a GUID");
            }
            if (string.IsNullOrWhiteSpace(settings.DomainName))
            {
                return new APIResultModel(false, "Error: Please enter the domain name");
            }
            // At least one of smart card, FIDO2 key or phone must be on; the other flags are not
            // checked here.
            if (!settings.SmartCardEnabled && !settings.FIDO2KeyEnabled && !settings.PhoneEnabled)
            {
                return new APIResultModel(false, "Error: Please select at least one authentication method for this domain");
            }
            // CAs are needed only for smart cards; with smart cards off, any listed CAs go
            // unchecked and keep their DomainID.
            if (settings.SmartCardEnabled)
            {
                if (!domain.CAs.Any())
                {
                    return new APIResultModel(false, "Error: Please add at least one CA to issue smart cards");
                }
                // Stops at the first invalid CA, by which point the CAs before it already have
                // DomainID set.
                foreach (var ca in domain.CAs)
                {
                    var caResult = ValidateDomainCA(ca, settings.DomainID);
                    if (!caResult.Success)
                    {
                        return caResult;
                    }
                }
            }
            return new APIResultModel(true, "Domain details are valid");
        }

        public static APIResultModel ValidateDomainCA(DBDomainCAsModel ca, string domainID)
        {
            // Rejects null, unparsable, relative or non-https URLs; an http address fails even if
            // it is otherwise well-formed.
            if (!Uri.TryCreate(ca.AgentURL, UriKind.Absolute, out var agentURL) || agentURL.Scheme != Uri.UriSchemeHttps)
            {
                return new APIResultModel(false, "Error: The agent URL must be an https address");
            }
            if (string.IsNullOrWhiteSpace(ca.CAName))
            {
                return new APIResultModel(false, "Error: Please enter the CA name");
            }
            // A blank template is allowed only when the agent URL starts with the portal prefix.
            // The comparison ignores case, so the same prefix written in capitals still passes
            // without a template.
            if (string.IsNullOrWhiteSpace(ca.TemplateName) && !ca.AgentURL.StartsWith(EZCAPortalURL, StringComparison.InvariantCultureIgnoreCase))
            {
                return new APIResultModel(false, "Error: Please enter the template name");
            }
            ca.DomainID = domainID;
            return new APIResultModel(true, "CA details are valid");
        }
    }
}
