/*
 * Renders the download and phone registration components. The authenticator app component must
 * show QR codes of exactly the two store links, in order. The smart card download card must point
 * at a link built from the current host's subdomain. The phone registration component shows the
 * PNG it is given, or an error heading when it has none.
 */
using Bunit;
using EZIDSharedComponents.Components;
using EZIDWeb.Shared.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using QRCoder;

namespace EZIDSharedComponents.Tests;

public class DownloadAndPhoneRegisterTests : ComponentTestContext
{
    [Fact]
    public void AuthenticatorAppShowsQRCodesOfBothStoreLinks()
    {
        var cut = Render<DownloadAuthenticatorAppComponent>();

        var codes = cut.FindAll("img[alt='QRCode image']").Select(i => i.GetAttribute("src")!).ToArray();
        string Expected(string link) => "data:image/png;base64," + Convert.ToBase64String(PngByteQRCodeHelper.GetQRCode(link, QRCodeGenerator.ECCLevel.H, 10));
        Assert.Equal([Expected("https://apps.apple.com/us/app/microsoft-authenticator/id983156458"),
            Expected("https://play.google.com/store/apps/details?id=com.azure.authenticator")], codes);
    }

    [Fact]
    public void EZSmartCardWindowsCardLeadsToTheSubdomainsDownload()
    {
        // The navigation sets the host first. For a host starting contoso., that leading label
        // appears as the folder in the download link checked below.
        Services.GetRequiredService<NavigationManager>().NavigateTo("https://contoso.ezid.example/download");

        var cut = Render<DownloadEZSmartCardComponent>();

        Assert.Equal("window.location.href='https://downloads.example/ezsmartcard/contoso/EZSmartCard.msix'",
            cut.Find("div.card").GetAttribute("onclick"));
        Assert.Contains("Windows", cut.Find("div.card").TextContent);
    }

    [Fact]
    public void PhoneRegisterShowsTheQRImageItIsGiven()
    {
        var cut = Render<MSFTPhoneAuthRegisterComponent>(p => p.Add(c => c.PhoneRegistrationObjs,
            new PhoneAuthNeededObjsModel { MicrosoftQRCode = new() { QrCode = "iVBORw0KGgo=" } }));

        // The component prefixes the base64 text with the PNG data URL header without checking it,
        // so any string given comes out in src.
        Assert.Equal("data:image/png;base64,iVBORw0KGgo=", cut.Find("img").GetAttribute("src"));
        Assert.Contains("Scan this QR code with the Microsoft Authenticator app", cut.Markup);
    }

    [Fact]
    public void PhoneRegisterWithoutQRCodeShowsUnexpectedError()
    {
        // With no PhoneRegistrationObjs parameter, the component renders no image, only the error
        // heading.
        var cut = Render<MSFTPhoneAuthRegisterComponent>();

        Assert.Empty(cut.FindAll("img"));
        Assert.Equal("An unexpected error occurred, please try again later.", cut.Find("h4").TextContent);
    }
}
