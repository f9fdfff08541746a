/*
 * Renders EditDomainComponent in the layout with one smart card domain. The tests check saving,
 * deleting, the checkbox lists, IT-desk administrators and the new-CA form against the fake
 * website. Save validates the whole domain first and posts it to EditDomain only when valid;
 * RefreshDomains runs only after that succeeds. Delete asks through a dialog that names the domain
 * and sends the DELETE only on confirm. Ticked clearances are stored as comma-separated text on
 * DomainSettings.
 */
using System.Net;
using System.Text.Json;
using AngleSharp.Dom;
using Bunit;
using CyretroUIShared.Components;
using EZIDSharedComponents.Components;
using EZIDWeb.Shared.Models;
using MudBlazor;
using SSHManWeb.Shared.Models;

namespace EZIDSharedComponents.Tests;

public class EditDomainComponentTests : ComponentTestContext
{
    private const string DomainID = "6f1c2a3b-4d5e-4f60-8a7b-9c0d1e2f3a4b";
    private const string OtherDomainID = "0a1b2c3d-0000-4000-8000-000000000002";

    /// <summary>
    /// xUnit builds a new class instance for each test, so changes a test makes to this shared
    /// model do not reach another test. The component edits this same object, so tests can change
    /// it after rendering.
    /// </summary>
    private readonly DomainDetailsModel _domain = new()
    {
        DomainSettings = new DBDomainInfo
        {
            DomainID = DomainID,
            DomainName = "contoso.example",
            SmartCardEnabled = true,
            ITDeskBootstrap = true,
            KeyType = "RSA 2048"
        },
        CAs = [new() { AgentURL = "https://ca.contoso.example/agent", CAName = "Contoso CA", TemplateName = "SmartCardLogon" }]
    };

    /// <summary>
    /// Counts RefreshDomains calls, so tests can check that the list is refreshed only after a save
    /// or delete goes through.
    /// </summary>
    private int _refreshed;

    /// <summary>
    /// The available domains and clearances are APIResultModel lists whose Message holds the entry.
    /// The domain list includes the domain's own ID, which the component leaves out of the
    /// checkboxes.
    /// </summary>
    private IRenderedComponent<EditDomainComponent> RenderEditor(string tenantID = DomainID)
    {
        return RenderInLayout<EditDomainComponent>(p => p
            .Add(c => c.Domain, _domain)
            .Add(c => c.TenantID, tenantID)
            .Add(c => c.AvailableDomains, new List<APIResultModel> { new(false, DomainID), new(false, OtherDomainID) })
            .Add(c => c.AvailableClearances, new List<APIResultModel> { new(false, "Secret"), new(false, "Top Secret") })
            .Add(c => c.RefreshDomains, _ => _refreshed++));
    }

    /// <summary>
    /// Finds the input inside the MudBlazor checkbox label whose trimmed text equals label. Single
    /// throws if no label or more than one matches.
    /// </summary>
    private static IElement Box(IRenderedComponent<EditDomainComponent> cut, string label) =>
        cut.FindAll("label.mud-checkbox").Single(l => l.TextContent.Trim() == label).QuerySelector("input")!;

    [Fact]
    public void SavePostsTheDomainShowsTheAnswerAndRefreshes()
    {
        Website.Answer = new APIResultModel(true, "Domain saved");
        var cut = RenderEditor();

        // Tick a clearance and the other domain and pick a key type; the posted DomainSettings
        // must carry all three.
        Box(cut, "Top Secret").Change(true);
        Box(cut, OtherDomainID).Change(true);
        cut.Find("select").Change("ECC P384");
        cut.Find("button.btn-primary.float-right").Click();

        // The refresh comes after the asynchronous post, so wait for it before reading the
        // recorded request.
        cut.WaitForAssertion(() => Assert.Equal(1, _refreshed));
        var request = Assert.Single(Website.Requests);
        Assert.Equal((HttpMethod.Post, "http://localhost/api/Subscription/EditDomain"), (request.Method, request.Url));
        var sent = JsonSerializer.Deserialize<DomainDetailsModel>(request.Body)!.DomainSettings;
        Assert.Equal(("Top Secret", OtherDomainID, true, "ECC P384"), (sent.ClearanceRequirenments, sent.AllowedOtherDomains, sent.MFAOtherDomains, sent.KeyType));
        Assert.Contains("Domain saved", Snackbars);
    }

    [Fact]
    public void SaveRefusesAnInvalidDomainAndReportsAFailedServer()
    {
        var cut = RenderEditor();
        // Changing the model after rendering is enough, because the component validates the object
        // it was given. With no method enabled, save is refused before any request.
        _domain.DomainSettings.SmartCardEnabled = false;
        cut.Find("button.btn-primary.float-right").Click();
        Assert.Empty(Website.Requests);
        Assert.Equal(["Error: Please select at least one authentication method for this domain"], Snackbars);

        // Enabling phone makes the domain valid, so this click posts. The 500 answer must show the
        // generic error and leave _refreshed at 0.
        _domain.DomainSettings.PhoneEnabled = true;
        Website.Status = HttpStatusCode.InternalServerError;
        cut.Find("button.btn-primary.float-right").Click();

        cut.WaitForAssertion(() => Assert.Contains("Error contacting server, please try again", Snackbars));
        Assert.Single(Website.Requests);
        Assert.Equal(0, _refreshed);
    }

    [Fact]
    public void DeleteAsksNamingTheDomainThenSendsTheDelete()
    {
        var cut = RenderEditor();

        // button.ml-3 is the delete button; nothing is sent while the confirmation dialog is open.
        cut.Find("button.ml-3").Click();
        Assert.Contains("Are you sure you want to delete the domain contoso.example?", Dialogs.Markup);
        Assert.Empty(Website.Requests);
        // Confirming with the danger button sends the DELETE with the domain ID as a query string
        // and then refreshes.
        Dialogs.Find("button.btn-danger").Click();

        cut.WaitForAssertion(() => Assert.Single(Website.Requests));
        Assert.Equal((HttpMethod.Delete, "http://localhost/api/Subscription/DeleteDomain?domainID=" + DomainID),
            (Website.Requests[0].Method, Website.Requests[0].Url));
        cut.WaitForAssertion(() => Assert.Equal(1, _refreshed));
    }

    [Fact]
    public void DeleteCancelledSendsNothing()
    {
        var cut = RenderEditor();

        cut.Find("button.ml-3").Click();
        // In the delete dialog the primary button cancels, so no request follows.
        Dialogs.Find("button.btn-primary").Click();

        Assert.Empty(Website.Requests);
    }

    [Fact]
    public void SavedClearancesAndOtherDomainsComeBackTicked()
    {
        // Saved values come back ticked. Custom is not among the available clearances yet still
        // appears as a ticked box, and the domain's own ID gets no box.
        _domain.DomainSettings.ClearanceRequirenments = "Secret,Custom";
        _domain.DomainSettings.MFAOtherDomains = true;
        _domain.DomainSettings.AllowedOtherDomains = OtherDomainID;
        var cut = RenderEditor();

        Assert.Equal("true", Box(cut, "Secret").GetAttribute("aria-checked"));
        Assert.Equal("false", Box(cut, "Top Secret").GetAttribute("aria-checked"));
        Assert.Equal("true", Box(cut, "Custom").GetAttribute("aria-checked"));
        Assert.Equal("true", Box(cut, OtherDomainID).GetAttribute("aria-checked"));
        Assert.DoesNotContain(cut.FindAll("label.mud-checkbox"), l => l.TextContent.Trim() == DomainID);
    }

    [Fact]
    public void ITDeskAdministratorsAreAddedThroughTheOwnersComponentThatTheTenantChooses()
    {
        var tenant = RenderEditor();
        // Typing an address and clicking the owners component's button adds it to BootstrapAdmins
        // with the type user.
        tenant.Find("input[placeholder='Enter a user or group']").Change("helpdesk@contoso.example");
        tenant.FindComponent<OwnersComponent>().Find("button").Click();

        // When the tenant ID is not the domain's ID, the editor shows DumbOwnersComponent in place
        // of OwnersComponent.
        var other = RenderEditor("another-tenant");

        var admin = Assert.Single(_domain.BootstrapAdmins);
        Assert.Equal(("helpdesk@contoso.example", "user"), (admin.ObjectID, admin.ObjectType));
        Assert.Single(other.FindComponents<DumbOwnersComponent>());
        Assert.Empty(tenant.FindComponents<DumbOwnersComponent>());
    }

    [Fact]
    public void NewCAIsValidatedThenAddedOrItsConnectionTested()
    {
        Website.Answer = new APIResultModel(true, "Connected to New CA");
        var cut = RenderEditor();

        // An http agent URL breaks the CA rules, so Add CA leaves one CA in the list and shows the
        // https error.
        cut.Find("#AgentURL").Change("http://ca2.contoso.example");
        cut.Find("#CAName").Change("New CA");
        cut.Find("#TemplateName").Change("SmartCardLogon");
        cut.FindAll("button").Single(b => b.TextContent == "Add CA").Click();
        Assert.Single(_domain.CAs);
        Assert.Contains("Error: The agent URL must be an https address", Snackbars);

        cut.Find("#AgentURL").Change("https://ca2.contoso.example");
        cut.FindAll("button").First(b => b.TextContent == "Test Connection").Click();
        cut.WaitForAssertion(() => Assert.Contains("Connected to New CA", Snackbars));
        Assert.Equal("http://localhost/api/Subscription/CheckCAConnection", Website.Requests[0].Url);
        // The tested CA is posted with the domain's ID filled in.
        Assert.Equal(DomainID, JsonSerializer.Deserialize<DBDomainCAsModel>(Website.Requests[0].Body)!.DomainID);

        Website.Body = "<html>Sign in</html>";
        cut.FindAll("button").First(b => b.TextContent == "Test Connection").Click();
        cut.WaitForAssertion(() => Assert.Contains("Error contacting server, please try again", Snackbars));
        // Both Test Connection buttons are still there after the failed call.
        Assert.Equal(2, cut.FindAll("button").Count(b => b.TextContent == "Test Connection"));

        // With the agent URL now https, Add CA appends the new CA after the existing one.
        cut.FindAll("button").Single(b => b.TextContent == "Add CA").Click();
        Assert.Equal(["Contoso CA", "New CA"], _domain.CAs.Select(c => c.CAName).ToArray());
    }
}
