/*
 * Renders a general-purpose MudBlazor confirmation dialog with a caller-supplied Title,
 * Description and accept-button caption, plus a localized Cancel button. Cancel ends the dialog
 * with a cancelled result. The accept button first switches to a disabled spinner, then closes the
 * dialog with an Ok result whose data is the Description. Both actions depend on the cascading
 * MudDialogInstance, which is present when the component is opened through MudBlazor's dialog
 * service; without it the buttons do nothing to the dialog.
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
    public class PrimaryGenericDialogComponent : ComponentBase
    {
        /// <summary>
        /// Set once the accept button is pressed and never cleared by this component, so the button
        /// stays disabled for the rest of the instance's life.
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
                __builder2.AddMarkupContent(9, "\n        <br>");
            }
            ));
            __builder.AddAttribute(10, "DialogActions", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenElement(11, "button");
                // Cancel stays enabled in both states because it is rendered before, and outside,
                // the loading check.
                __builder2.AddAttribute(12, "class", "btn btn-outline-primary mr-2 float-right");
                __builder2.AddAttribute(13, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Cancel));
                __builder2.AddContent(14, _localizer["Cancel"]);
                __builder2.CloseElement();
                // The two accept-button variants use different sequence numbers, so Blazor treats
                // them as distinct elements when the state flips.
                if (_loading)
                {
                    __builder2.OpenElement(15, "button");
                    __builder2.AddAttribute(16, "disabled");
                    __builder2.AddAttribute(17, "class", "btn btn-primary float-right");
                    __builder2.AddMarkupContent(18, "<span class=\'fa-left fas fa-sync-alt spinning\'></span>");
                    __builder2.AddContent(19, ButtonText);
                    __builder2.CloseElement();
                }
                else
                {
                    __builder2.OpenElement(20, "button");
                    __builder2.AddAttribute(21, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, AcceptedConfirmed));
                    __builder2.AddAttribute(22, "class", "btn btn-primary float-right");
                    __builder2.AddContent(23, ButtonText);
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
            _loading = false;
        }

        /// <summary>
        /// A null MudDialog makes this a no-op.
        /// </summary>
        private void Cancel() => MudDialog?.Cancel();

        private void AcceptedConfirmed()
        {
            // The flag and StateHasChanged queue a re-render with the disabled spinner button
            // before Close is requested, so the button is shown busy and disabled while the dialog
            // is dismissed.
            _loading = true;
            StateHasChanged();
            // The Ok data is the Description, so the opener gets back the same text it supplied.
            MudDialog?.Close(MudBlazor.DialogResult.Ok(Description));
        }
    }
}
