/*
 * Renders the smart-card table over two cards, one marked deleted, and checks that deleting goes
 * through a confirmation dialog and that the deleted card's button is disabled.
 */
using Bunit;
using EZIDSharedComponents.Components;
using EZIDWeb.Shared.Models;
using MudBlazor;

namespace EZIDSharedComponents.Tests;

public class SCComponentTests : ComponentTestContext
{
    /// <summary>
    /// Only the first card is live; the second has Deleted set, so its row button is the disabled
    /// one.
    /// </summary>
    private readonly List<SmartcardDetailsModel> _cards =
    [
        new() { SerialNumber = "18273645", SCType = "YubiKey 5 NFC", CurrentCertUPN = "alex@contoso.example" },
        new() { SerialNumber = "10293847", SCType = "YubiKey 5C", Deleted = true }
    ];

    [Fact]
    public void DeleteAsksThenHandsTheCardOnUnlessCancelled()
    {
        SmartcardDetailsModel? deleted = null;
        var cut = RenderInLayout<SCComponent>(p => p.Add(c => c.ExistingSCs, _cards).Add(c => c.DeleteSC, c => deleted = c));

        Assert.Equal(2, cut.FindAll("tbody tr").Count);
        cut.Find("tbody button").Click();
        Assert.Contains("Are you sure you want to delete this smart card?", Dialogs.Markup);
        // The primary button dismisses the dialog without deleting, so DeleteSC is not called.
        Dialogs.Find("button.btn-primary").Click();
        Assert.Null(deleted);
        cut.Find("tbody button").Click();
        Dialogs.Find("button.btn-danger").Click();

        // The callback may land after the click returns, so the test waits; Assert.Same checks
        // that the very instance from ExistingSCs is handed on.
        cut.WaitForAssertion(() => Assert.Same(_cards[0], deleted));
    }

    [Fact]
    public void DeletedCardsButtonIsDisabled()
    {
        var cut = Render<SCComponent>(p => p.Add(c => c.ExistingSCs, _cards));

        Assert.True(cut.FindAll("tbody button")[1].HasAttribute("disabled"));
        Assert.False(cut.FindAll("tbody button")[0].HasAttribute("disabled"));
    }
}
