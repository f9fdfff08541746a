/*
 * Checks AuthMethodsComponent against the recording fake website. Ticking the first checkbox
 * reports through EnableDisableSmartCard. The button tests the tenant connection with a GET that
 * carries the domain ID as a query string, and the answer is shown as a snackbar. A domain ID that
 * does not parse as a GUID is refused before any request is made. A 500 status shows the HTTP
 * client's status text.
 */
using System.Net;
using Bunit;
using EZIDSharedComponents.Components;
using EZIDWeb.Shared.Models;
using SSHManWeb.Shared.Models;

namespace EZIDSharedComponents.Tests;

public class AuthMethodsComponentTests : ComponentTestContext
{
    private const string DomainID = "6f1c2a3b-4d5e-4f60-8a7b-9c0d1e2f3a4b";

    /// <summary>
    /// Every render passes a domain with phone authentication enabled; the optional callback lets a
    /// test record what the smart card box reports.
    /// </summary>
    private IRenderedComponent<AuthMethodsComponent> RenderFor(string domainID, Action<bool>? smartCardChanged = null) =>
        RenderInLayout<AuthMethodsComponent>(p => p
            .Add(c => c.Domain, new DBDomainInfo { DomainID = domainID, PhoneEnabled = true })
            .Add(c => c.EnableDisableSmartCard, enabled => smartCardChanged?.Invoke(enabled)));

    [Fact]
    public void SmartCardBoxAndTestConnectionReachTheirTargets()
    {
        bool? smartCard = null;
        Website.Answer = new APIResultModel(true, "Tenant reached");
        var cut = RenderFor(DomainID, enabled => smartCard = enabled);

        cut.FindAll("input[type=checkbox]")[0].Change(true);
        cut.Find("button").Click();

        Assert.True(smartCard);
        var request = Assert.Single(Website.Requests);
        Assert.Equal(HttpMethod.Get, request.Method);
        Assert.Equal("http://localhost/api/Subscription/CheckTAPConnection?domainID=" + DomainID, request.Url);
        // The connection test runs asynchronously, so the snackbar is awaited with
        // WaitForAssertion rather than asserted at once.
        cut.WaitForAssertion(() => Assert.Contains("Tenant reached", Snackbars));
    }

    [Fact]
    public void DomainIDThatIsNoGuidIsRefusedWithoutACall()
    {
        var cut = RenderFor("contoso");

        cut.Find("button").Click();

        // The refusal happens in the component itself: no request is recorded, and the single
        // snackbar is the format error.
        Assert.Empty(Website.Requests);
        Assert.Equal(["Error: please enter a valid domain ID"], Snackbars);
    }

    [Fact]
    public void FailedCallShowsTheError()
    {
        Website.Status = HttpStatusCode.InternalServerError;
        var cut = RenderFor(DomainID);

        cut.Find("button").Click();

        cut.WaitForAssertion(() => Assert.Contains("Error contacting server: 500 Internal Server Error", Snackbars));
    }
}
