/*
 * Shows the QR code a user scans with a phone authenticator app to register it, taking the image
 * from the PhoneRegistrationObjs parameter. Each time parameters arrive, OnParametersSet turns the
 * base64 PNG payload into a data URI. The render then shows either a localized instruction with
 * the image or, when no image is available, a localized error heading.
 */
using System.Security.Claims;
using EZIDWeb.Shared.Models;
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
    public class MSFTPhoneAuthRegisterComponent : ComponentBase
    {
        private string? _qrImage;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // A null, empty or whitespace payload leaves _qrImage null, which selects the error
            // branch below.
            if (!string.IsNullOrWhiteSpace(_qrImage))
            {
                // The localized headings are guarded by a null check, so the image can still
                // render even if no localizer was set.
                if (_localizer != null)
                {
                    __builder.OpenElement(0, "div");
                    __builder.AddAttribute(1, "class", "row");
                    __builder.AddAttribute(2, "style", "text-align:center;margin:auto;");
                    __builder.OpenElement(3, "h4");
                    __builder.AddContent(4, _localizer["SCANMSFTApp"]);
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                __builder.OpenElement(5, "div");
                __builder.AddAttribute(6, "style", "text-align:center;margin:auto;");
                __builder.OpenElement(7, "img");
                __builder.AddAttribute(8, "src", _qrImage);
                __builder.AddAttribute(9, "alt", "Authenticator App Scan Icon");
                __builder.AddAttribute(10, "aria-label", "QR code to set up authenticator app");
                __builder.AddAttribute(11, "tabindex", "0");
                __builder.CloseElement();
                __builder.CloseElement();
            }
            else
            {
                if (_localizer != null)
                {
                    __builder.OpenElement(12, "h4");
                    __builder.AddAttribute(13, "style", "color:firebrick;margin: 10px;");
                    __builder.AddContent(14, _localizer["unexpectedError"]);
                    __builder.CloseElement();
                }
            }
        }

        [Parameter]
        public PhoneAuthNeededObjsModel? PhoneRegistrationObjs { get; set; }

        [Inject]
        private IStringLocalizer<Resource> _localizer { get; set; } = null!;

        protected override void OnParametersSet()
        {
            // Builds "data:image/png;base64,<payload>" so the img tag can show the PNG without a
            // separate request. It is recomputed on every parameter update, so a new payload
            // replaces the old image.
            _qrImage = string.IsNullOrWhiteSpace(PhoneRegistrationObjs?.MicrosoftQRCode.QrCode) ? null : $"data:image/png;base64,{PhoneRegistrationObjs.MicrosoftQRCode.QrCode}";
        }

    }
}
