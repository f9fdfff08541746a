/*
 * Renders a download page for the EZSmartCard package: a localized heading and a card that sends
 * the browser to a tenant-specific download address when clicked. OnInitialized runs before the
 * first render and rewrites the URL templates. It replaces a placeholder with the first host label
 * of the current page address, so the card's inline onclick already holds the final address.
 */
using System.Linq;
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
    public class DownloadEZSmartCardComponent : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "row");
            __builder.AddAttribute(2, "style", "text-align:center;margin:auto;");
            __builder.OpenElement(3, "h1");
            __builder.AddContent(4, _localizer["DownloadEZSC"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(5, "\n");
            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "class", "row");
            __builder.AddAttribute(8, "style", "text-align:center;margin:auto;");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "col-sm-6 col-lg-6 col-md-6");
            __builder.OpenElement(11, "div");
            // The click handler is a plain JavaScript string attribute rather than a Blazor event
            // callback. The browser performs the navigation itself, using the URL value current at
            // render time.
            __builder.AddAttribute(12, "onclick", "window.location.href='" + windowsURL + "'");
            __builder.AddAttribute(13, "class", "card");
            __builder.AddAttribute(14, "style", "\n                    text-align: center; padding-top: 15px;");
            __builder.AddMarkupContent(15, "<i class=\"fab fa-windows fa-10x\" style=\"\n                        color: #162438;\"></i>\n            ");
            __builder.OpenElement(16, "div");
            __builder.AddAttribute(17, "class", "card-body");
            __builder.OpenComponent<global::MudBlazor.MudText>(18);
            __builder.AddComponentParameter(19, "style", "\n                        color: #162438;");
            __builder.AddComponentParameter(20, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h5));
            __builder.AddAttribute(21, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(22, _localizer["Windows"]);
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        [Inject] private NavigationManager? NavigationManager { get; set; }

        [Inject]
        private IStringLocalizer<Resource> _localizer { get; set; } = null!;
        /// <summary>
        /// URL templates containing a placeholder segment that OnInitialized replaces once per
        /// component instance.
        /// </summary>
        private string windowsURL = "https://downloads.example/ezsmartcard/SUBDOMAINPLACEHOLDER/EZSmartCard.msix";
        private string appleURL = "https://downloads.example/ezsmartcard/SUBDOMAINPLACEHOLDER/Apple/EZSmartCard.msix";

        /// <summary>
        /// Gets URL for EZSC and inserts subdomain into it
        /// </summary>
        protected override void OnInitialized()
        {
            windowsURL = windowsURL.Replace("SUBDOMAINPLACEHOLDER", NavigationManager?.Uri.Split('.').First().Replace("https://", ""));
            appleURL = appleURL.Replace("SUBDOMAINPLACEHOLDER", NavigationManager?.Uri.Split('.').First().Replace("https://", ""));
        }
    }
}
