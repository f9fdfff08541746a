/*
 * Tests EZIDValidationService's rules for a domain and for each of its CAs. Each test starts from
 * a valid domain and CA and breaks one field at a time. A valid domain passes and copies its
 * DomainID onto its CAs. A domain needs a GUID ID, a non-blank name and at least one
 * authentication method, and it needs at least one valid CA when smart cards are enabled. A CA
 * needs an absolute https agent URL and a template name, but the EZCA-style CA below passes
 * without a template.
 */
using EZIDWeb.Shared.Models;
using EZIDWeb.Shared.Services;

namespace EZIDSharedComponents.Tests;

public class EZIDValidationServiceTests
{
    private const string DomainID = "6f1c2a3b-4d5e-4f60-8a7b-9c0d1e2f3a4b";

    private static DBDomainCAsModel ValidCA() => new()
    {
        AgentURL = "https://ca.contoso.example/agent",
        CAName = "Contoso Issuing CA",
        TemplateName = "SmartCardLogon"
    };

    private static DomainDetailsModel ValidDomain() => new()
    {
        DomainSettings = new DBDomainInfo { DomainID = DomainID, DomainName = "contoso.example", SmartCardEnabled = true },
        CAs = [ValidCA()]
    };

    [Fact]
    public void ValidDomainPassesAndItsCAsTakeTheDomainID()
    {
        var domain = ValidDomain();

        Assert.True(EZIDValidationService.ValidateDomainDetails(domain).Success);
        // Validation writes the domain's DomainID into each CA, so the CA that was built without
        // one ends up with it.
        Assert.Equal(DomainID, domain.CAs[0].DomainID);
    }

    [Fact]
    public void DomainRulesEachRefuse()
    {
        var notGuid = ValidDomain();
        notGuid.DomainSettings.DomainID = "contoso";
        var noName = ValidDomain();
        noName.DomainSettings.DomainName = " ";
        var noMethod = ValidDomain();
        noMethod.DomainSettings.SmartCardEnabled = false;
        var noCA = ValidDomain();
        noCA.CAs.Clear();
        var badCA = ValidDomain();
        // Each copy breaks exactly one rule, so each message checked below can only come from that
        // rule.
        badCA.CAs[0].CAName = "";

        Assert.Contains("GUID", EZIDValidationService.ValidateDomainDetails(notGuid).Message);
        Assert.Contains("domain name", EZIDValidationService.ValidateDomainDetails(noName).Message);
        // This message is compared in full because EditDomainComponentTests expects the same text
        // as a snackbar.
        Assert.Equal("Error: Please select at least one authentication method for this domain",
            EZIDValidationService.ValidateDomainDetails(noMethod).Message);
        Assert.Contains("at least one CA", EZIDValidationService.ValidateDomainDetails(noCA).Message);
        Assert.Contains("CA name", EZIDValidationService.ValidateDomainDetails(badCA).Message);
    }

    [Fact]
    public void PhoneOnlyDomainNeedsNoCA()
    {
        var domain = ValidDomain();
        domain.DomainSettings.SmartCardEnabled = false;
        domain.DomainSettings.PhoneEnabled = true;
        domain.CAs.Clear();

        // With smart cards off and phone on, the CA rule does not apply, so an empty CA list
        // passes.
        Assert.True(EZIDValidationService.ValidateDomainDetails(domain).Success);
    }

    [Fact]
    public void CARulesEachRefuseAndKeepTheirDomainID()
    {
        var http = ValidCA();
        http.AgentURL = "http://ca.contoso.example/agent";
        var relative = ValidCA();
        relative.AgentURL = "ca.contoso.example";
        var noTemplate = ValidCA();
        noTemplate.TemplateName = "";

        Assert.Contains("https", EZIDValidationService.ValidateDomainCA(http, DomainID).Message);
        // A URL without a scheme fails with the same https message as an http one, so the check
        // needs an absolute https URL.
        Assert.Contains("https", EZIDValidationService.ValidateDomainCA(relative, DomainID).Message);
        Assert.Contains("template name", EZIDValidationService.ValidateDomainCA(noTemplate, DomainID).Message);
        // The refused CA keeps its empty DomainID, so ValidateDomainCA does not set it when the
        // template rule fails.
        Assert.Equal("", noTemplate.DomainID);
    }

    [Fact]
    public void EZCACANeedsNoTemplate()
    {
        // This CA has no TemplateName and still passes, unlike ValidCA with its template cleared.
        var ezca = new DBDomainCAsModel { AgentURL = "https://portal.certservice.example/ca/1", CAName = "ezca-ca-id" };

        Assert.True(EZIDValidationService.ValidateDomainCA(ezca, DomainID).Success);
    }
}
