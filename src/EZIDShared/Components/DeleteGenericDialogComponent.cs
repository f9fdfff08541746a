/*
 * Renders a MudBlazor confirmation dialog for a delete action. It shows a caller-supplied Title
 * with an icon, a Description paragraph, and localized Cancel and Delete buttons. Both buttons end
 * the dialog through the cascading MudDialogInstance, which is present when the component is
 * opened through MudBlazor's dialog service. Cancel reports a cancelled result, while Delete
 * closes with an Ok result whose data is the Description, so the opener can tell the two choices
 * apart.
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
using System.Linq.Expressions;

#nullable enable

namespace EZIDSharedComponents.Components
{
    public class DeleteGenericDialogComponent : ComponentBase
    {
        /// <summary>
        /// Fills the MudDialog title, content and actions slots in that order. The integer
        /// arguments are Blazor sequence numbers that let the renderer match nodes across renders,
        /// so each must stay unique and unchanged within this method.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::MudBlazor.MudDialog>(0);
            __builder.AddAttribute(1, "TitleContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<global::MudBlazor.MudText>(2);
                __builder2.AddComponentParameter(3, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
                __builder2.AddAttribute(4, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<global::MudBlazor.MudIcon>(5);
                    __builder3.AddComponentParameter(6, "Style", "margin-top: -10px;");
                    // The icon is passed as inline SVG path markup rather than a named icon
                    // constant, and it is drawn before the title text inside the same heading.
                    __builder3.AddComponentParameter(7, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zm2.46-7.12l1.41-1.41L12 12.59l2.12-2.12 1.41 1.41L13.41 14l2.12 2.12-1.41 1.41L12 15.41l-2.12 2.12-1.41-1.41L10.59 14l-2.13-2.12zM15.5 4l-1-1h-5l-1 1H5v2h14V4z\"/>"));
                    __builder3.AddComponentParameter(8, "Class", "mr-3 mb-n1");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(9, "\n            ");
                    __builder3.AddContent(10, Title);
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.AddAttribute(11, "DialogContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenElement(12, "p");
                __builder2.AddContent(13, Description);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(14, "\n        <br>");
            }
            ));
            __builder.AddAttribute(15, "DialogActions", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenElement(16, "button");
                __builder2.AddAttribute(17, "class", "btn btn-primary mr-2 float-right");
                __builder2.AddAttribute(18, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Cancel));
                // Button captions come from the shared Resource localizer, so the keys "Cancel"
                // and "Delete" need entries there; if an entry is missing, the key text itself is
                // shown.
                __builder2.AddContent(19, _localizer["Cancel"]);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(20, "\n        ");
                __builder2.OpenElement(21, "button");
                __builder2.AddAttribute(22, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, DeleteConfirmed));
                __builder2.AddAttribute(23, "class", "btn btn-danger float-right");
                __builder2.AddAttribute(24, "style", "background: #E74D4D;color: white;");
                __builder2.AddContent(25, _localizer["Delete"]);
                __builder2.CloseElement();
            }
            ));
            __builder.CloseComponent();
        }

        /// <summary>
        /// Supplied by the surrounding MudDialog host. It is null when the component is rendered
        /// outside a dialog, and then both buttons do nothing.
        /// </summary>
        [CascadingParameter] 
        private MudDialogInstance? MudDialog { get; set; }

        private void Cancel() => MudDialog?.Cancel();

        private void DeleteConfirmed()
        {
            // The Ok result carries Description as its data, so the caller awaiting the dialog
            // gets back the same text it passed in.
            MudDialog?.Close(DialogResult.Ok(Description));
        }

        [Inject]
        private IStringLocalizer<Resource> _localizer { get; set; } = null!;

        /// <summary>
        /// Shown as the dialog body and also returned as the result data on confirmation. It is
        /// empty when the caller does not supply it.
        /// </summary>
        [Parameter] 
        public string Description { get; set; } = string.Empty;

        [Parameter] 
        public string Title { get; set; } = string.Empty;
    }
}
