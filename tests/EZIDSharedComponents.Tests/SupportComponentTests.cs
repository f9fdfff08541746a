/*
 * Tests the support-request form in signed-in and signed-out states. Signed-in renders carry a
 * preferred_username claim, which the form fills into the contact email field. The Type helper
 * enters text, and the tests check that submit stays disabled until the query, the email and, when
 * a phone call is preferred, the phone number are valid. The submit test sets Website.Answer
 * before rendering, then reads the JSON body of the single request recorded in Website.Requests.
 */
using System.Security.Claims;
using System.Text.Json;
using AngleSharp.Dom;
using Bunit;
using EZIDSharedComponents.Components;
using MudBlazor;
using SSHManWeb.Shared.Models;

namespace EZIDSharedComponents.Tests;

public class SupportComponentTests : ComponentTestContext
{
    private IRenderedComponent<SupportComponent> RenderSignedIn()
    {
        // The preferred_username claim is the value the form shows in #ContactEmail, as the first
        // test asserts.
        var auth = AddAuthorization();
        auth.SetAuthorized("Alex");
        auth.SetClaims(new Claim("preferred_username", "alex@contoso.example"));
        return RenderInLayout<SupportComponent>();
    }

    /// <summary>
    /// Raises a change and then an Enter key-up, finding the element again after the change so the
    /// key-up goes to the re-rendered input.
    /// </summary>
    private static void Type(IRenderedComponent<SupportComponent> cut, string selector, string text)
    {
        cut.Find(selector).Change(text);
        cut.Find(selector).KeyUp(Key.Enter);
    }

    [Fact]
    public void SignedInRequestIsSentWithTheUsersEmailAndTheAnswerShown()
    {
        // Set before rendering so that the submit receives this answer and its message appears in
        // the label.
        Website.Answer = new APIResultModel(true, "We will email you");
        var cut = RenderSignedIn();

        Assert.Equal("alex@contoso.example", cut.Find("#ContactEmail").GetAttribute("value"));
        Type(cut, "#supportQuery", "My card is locked");
        // The filter excludes disabled buttons, so the click only happens once validation has
        // enabled submit.
        cut.FindAll("button").Single(b => b.TextContent == "Submit Support Request" && !b.HasAttribute("disabled")).Click();

        cut.WaitForAssertion(() => Assert.Contains("We will email you", cut.Find("label").TextContent));
        var request = Assert.Single(Website.Requests);
        Assert.Equal("http://localhost/api/Support/SubmitSupportRequest", request.Url);
        var sent = JsonSerializer.Deserialize<SupportRequestModel>(request.Body)!;
        Assert.Equal(("alex@contoso.example", "My card is locked"), (sent.ContactEmail, sent.SupportQuery));
        Assert.Equal("Support Request Submitted", cut.Find("h1").TextContent);
    }

    [Fact]
    public void SignedOutMustLogIn()
    {
        AddAuthorization().SetNotAuthorized();

        var cut = Render<SupportComponent>();

        Assert.Equal("Must be logged in", cut.Find("p").TextContent);
    }

    [Fact]
    public void SubmitStaysDisabledUntilTheRequestValidates()
    {
        var cut = RenderSignedIn();
        IElement Submit() => cut.FindAll("button").Single(b => b.TextContent == "Submit Support Request");

        // An empty query keeps submit disabled even though the email is prefilled and valid.
        Type(cut, "#supportQuery", "");
        Assert.True(Submit().HasAttribute("disabled"));
        // An invalid email keeps submit disabled even after a valid query is typed.
        Type(cut, "#ContactEmail", "not an email");
        Type(cut, "#supportQuery", "Locked out");
        Assert.True(Submit().HasAttribute("disabled"));
        Type(cut, "#ContactEmail", "alex@contoso.example");
        Assert.False(Submit().HasAttribute("disabled"));
    }

    [Fact]
    public void PhoneCallPreferredNeedsAPhoneNumber()
    {
        var cut = RenderSignedIn();
        IElement Submit() => cut.FindAll("button").Single(b => b.TextContent == "Submit Support Request");
        Type(cut, "#supportQuery", "Locked out");

        // Choosing "Phone Call" goes through the select's ValueChanged on the renderer's
        // dispatcher; afterwards submit is disabled until a phone number is typed.
        cut.InvokeAsync(() => cut.FindComponent<MudSelect<string>>().Instance.ValueChanged.InvokeAsync("Phone Call"));
        Assert.True(Submit().HasAttribute("disabled"));
        Type(cut, "#Contact-phone", "+1 555 0100");

        Assert.False(Submit().HasAttribute("disabled"));
    }
}
