/*
 * Renders the smart-card request form with two card types and three countries, drives its inputs
 * through bUnit, and checks the SCRequestModel that the form hands to the CreateSC callback, which
 * the _requested field captures. One test fills every field for a request on someone else's
 * behalf. Another picks in-office pickup and expects the address inputs gone and "office" sent in
 * their place. A third checks the card image paths and the highlight on the first card.
 */
using Bunit;
using EZIDSharedComponents.Components;
using EZIDWeb.Shared.Models;

namespace EZIDSharedComponents.Tests;

public class RequestSCComponentTests : ComponentTestContext
{
    /// <summary>
    /// Set only by the CreateSC callback, so it stays null until the form submits, which is why the
    /// first test asserts it is not null before reading it.
    /// </summary>
    private SCRequestModel? _requested;

    private IRenderedComponent<RequestSCComponent> RenderForm() => Render<RequestSCComponent>(p => p
        .Add(c => c.AvailableSCs, new List<string> { "YubiKey 5 NFC", "YubiKey 5C" })
        .Add(c => c.Countries, new List<DBSupportedCountries> { new() { CountryName = "United States" }, new() { CountryName = "Canada" }, new() { CountryName = "Mexico" } })
        .Add(c => c.CreateSC, r => _requested = r));

    [Fact]
    public void RequestHandsOnTheFilledRequest()
    {
        var cut = RenderForm();

        // The first checkbox marks the request as on someone else's behalf, so BehalfSomeone comes
        // back true and the SomeOneEmail field is filled.
        cut.FindAll("input[type=checkbox]")[0].Change(true);
        cut.Find("#SomeOneEmail").Change("sam@contoso.example");
        cut.Find("#Address").Change("1 Main St");
        cut.Find("#City").Change("Springfield");
        cut.Find("#State").Change("IL");
        cut.Find("#ZipCode").Change("62701");
        cut.Find("select").Change("Canada");
        cut.Find("#ReasonForRequest").Change("Lost card");
        // Clicking the picture's parent selects that card, so SCType comes back as "YubiKey 5C"
        // and not the first listed card.
        cut.Find("img[alt='YubiKey 5C']").ParentElement!.Click();
        cut.FindAll("button").Single(b => b.TextContent == "Request Smart Card").Click();

        Assert.NotNull(_requested);
        Assert.Equal(("YubiKey 5C", true, "sam@contoso.example", "1 Main St", "Springfield", "IL", "62701", "Canada", "Lost card"),
            (_requested.SCType, _requested.BehalfSomeone, _requested.SomeOnesEmail, _requested.Address, _requested.City,
             _requested.State, _requested.ZipCode, _requested.Country, _requested.ReasonForRequest));
    }

    [Fact]
    public void InOfficePickupFillsTheAddressWithOffice()
    {
        var cut = RenderForm();

        // The second checkbox is in-office pickup: the Address input is removed, and the request
        // carries "office" in every address field plus "United States", the first listed country.
        cut.FindAll("input[type=checkbox]")[1].Change(true);
        Assert.Empty(cut.FindAll("#Address"));
        cut.FindAll("button").Single(b => b.TextContent == "Request Smart Card").Click();

        Assert.Equal(("office", "office", "office", "office", "United States"),
            (_requested!.Address, _requested.City, _requested.State, _requested.ZipCode, _requested.Country));
    }

    [Fact]
    public void CardPicturesAreNamedFromTheCardType()
    {
        var cut = RenderForm();

        // Each image path follows the card type, such as "YubiKey 5C" to "yubikeyc.png", in the
        // same order as AvailableSCs.
        Assert.Equal(["images/app/yubikeynfc.png", "images/app/yubikeyc.png"], cut.FindAll("img.card-img-top").Select(i => i.GetAttribute("src")!).ToArray());
        // The first card carries a border colour before any click, marking it as the one selected
        // when the form first renders.
        Assert.Contains("border-color", cut.Find("img[alt='YubiKey 5 NFC']").ParentElement!.GetAttribute("style"));
    }
}
