/*
 * Renders a static block that asks the user to download an authenticator app. It has a localized
 * heading and two side-by-side columns, one for each mobile app store. Each column shows the store
 * badge image above a QR code that encodes that store's listing address, so a phone can scan it
 * directly. The component has no parameters or state, and its only dependency is the injected
 * localizer for the heading.
 */
using System.Security.Claims;
using CyretroUIShared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using System.Text.Json;
using System.Text.Json.Serialization;
using EZIDSharedComponents.ResourceFiles;

#nullable enable

namespace EZIDSharedComponents.Components
{
    public class DownloadAuthenticatorAppComponent : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "row");
            __builder.AddAttribute(2, "style", "text-align:center;margin:auto;");
            __builder.OpenElement(3, "h3");
            // The localizer key is the full English sentence, so if no translation exists the
            // heading still shows readable text.
            __builder.AddContent(4, _localizer["Download The Microsoft Authenticator App"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(5, "\n");
            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "class", "row");
            __builder.AddAttribute(8, "style", "text-align:center;margin:auto;");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "col-sm-6 col-lg-6 col-md-6");
            // Badge images are loaded by relative path from the images/app folder, so the hosting
            // app must serve them as static assets.
            __builder.AddMarkupContent(11, "<img style=\"width: 30%;\" src=\"images/app/appleapp.png\" alt=\"App Store\">\n        ");
            __builder.OpenComponent<global::Blazorise.QRCode.QRCode>(12);
            __builder.AddComponentParameter(13, "Value", "https://apps.apple.com/us/app/microsoft-authenticator/id983156458");
            __builder.AddComponentParameter(14, "Alt", "QRCode image");
            // Error-correction level H lets the code be scanned even when part of it is damaged or
            // covered, at the cost of a denser pattern.
            __builder.AddComponentParameter(15, "EccLevel", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Blazorise.QRCode.EccLevel>(global::Blazorise.QRCode.EccLevel.H));
            // Each QR module is drawn 10 pixels wide, so the image grows with the number of
            // modules the encoded address needs.
            __builder.AddComponentParameter(16, "PixelsPerModule", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(10));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(17, "\n    ");
            __builder.OpenElement(18, "div");
            __builder.AddAttribute(19, "class", "col-sm-6 col-lg-6 col-md-6");
            __builder.AddMarkupContent(20, "<img style=\"width: 30%;\" src=\"images/app/playmini.png\" alt=\"Play Store\">\n        ");
            __builder.OpenComponent<global::Blazorise.QRCode.QRCode>(21);
            __builder.AddComponentParameter(22, "Value", "https://play.google.com/store/apps/details?id=com.azure.authenticator");
            __builder.AddComponentParameter(23, "Alt", "QRCode image");
            __builder.AddComponentParameter(24, "EccLevel", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Blazorise.QRCode.EccLevel>(global::Blazorise.QRCode.EccLevel.H));
            __builder.AddComponentParameter(25, "PixelsPerModule", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(10));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        [Inject]
        private IStringLocalizer<Resource> _localizer { get; set; } = null!;
    }
}
