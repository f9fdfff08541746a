/*
 * Renders a MudBlazor dialog with a caller-supplied title, a description, an animated QR-scanning
 * illustration, and a single accept button whose caption the caller also supplies. Pressing the
 * button switches it to a disabled spinner state. The dialog then closes with an Ok result
 * carrying the Description, so the opener awaiting the dialog can continue. The actions area has
 * no cancel button.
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
    public class PhoneAuthDialog : ComponentBase
    {
        /// <summary>
        /// True once the accept button has been pressed. It selects the disabled spinner button in
        /// the actions slot, so the button cannot be pressed again.
        /// </summary>
        private bool _loading;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::MudBlazor.MudDialog>(0);
            __builder.AddAttribute(1, "TitleContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<global::MudBlazor.MudText>(2);
                __builder2.AddComponentParameter(3, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
                __builder2.AddAttribute(4, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.AddContent(5, Title);
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.AddAttribute(6, "DialogContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenElement(7, "p");
                __builder2.AddContent(8, Description);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(9, "\n        ");
                // Static markup: the illustration is loaded from the images/app folder with a
                // fixed 500px height.
                __builder2.AddMarkupContent(10, "<div style=\"text-align: center\"><img class=\"card-img-top\" src=\"images/app/QRScan.gif\" alt=\"QR Scan GIF\" style=\"height: 500px; width: fit-content;\">\n        <br></div>");
            }
            ));
            __builder.AddAttribute(11, "DialogActions", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                // Both branches keep the same caption, so only the spinner and the disabled state
                // change when loading starts.
                if (_loading)
                {
                    __builder2.OpenElement(12, "button");
                    __builder2.AddAttribute(13, "disabled");
                    __builder2.AddAttribute(14, "class", "btn btn-primary float-right");
                    __builder2.AddMarkupContent(15, "<span class=\'fa-left fas fa-sync-alt spinning\'></span>");
                    __builder2.AddContent(16, ButtonText);
                    __builder2.CloseElement();
                }
                else
                {
                    __builder2.OpenElement(17, "button");
                    __builder2.AddAttribute(18, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, AcceptedConfirmed));
                    __builder2.AddAttribute(19, "class", "btn btn-primary float-right");
                    __builder2.AddContent(20, ButtonText);
                    __builder2.CloseElement();
                }
            }
            ));
            __builder.CloseComponent();
        }

        [Parameter] public string Description { get; set; } = string.Empty;

        [Parameter] public string Title { get; set; } = string.Empty;

        [Parameter] public string ButtonText { get; set; } = string.Empty;

        [Inject] private IStringLocalizer<Resource> _localizer { get; set; } = null!;

        [CascadingParameter] private MudBlazor.MudDialogInstance? MudDialog { get; set; }

        protected override void OnInitialized()
        {
            // Resets the flag when the component instance is first initialized, so a new dialog
            // instance starts with an active button.
            _loading = false;
        }

        private void AcceptedConfirmed()
        {
            // Setting the flag and calling StateHasChanged queues a re-render with the spinner
            // before Close runs, so the button shows as busy while the dialog is dismissed. If
            // MudDialog is null, the dialog stays open with the button disabled.
            _loading = true;
            StateHasChanged();
            MudDialog?.Close(MudBlazor.DialogResult.Ok(Description));
        }
    }
}
