/*
 * Shows one editable card for a domain CA record, with its input fields bound to the CA
 * parameter's properties. BuildRenderTree draws a header with the CA name and a delete button,
 * then an EditForm whose content comes from BuildFormContent. BuildFormContent picks which fields
 * to show from the agent URL and builds them through BuildTextField and BuildTestButton. The test
 * action posts the CA to the backend and shows the result in a snackbar. While it runs, the
 * _testingCA flag turns the test button into a disabled spinner.
 */
using BlazorApplicationInsights.Interfaces;
using EZIDSharedComponents.ResourceFiles;
using EZIDWeb.Shared.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SSHCertificatesClientSide.Services;
using SSHManWeb.Shared.Models;
using System.Linq.Expressions;
using System.Text.Json;

namespace EZIDSharedComponents.Components;

public class EditDomainCAComponent : ComponentBase
{
    [Inject]
    NavigationManager _navigationManager { get; set; }
    [Inject]
    HTTPClientBackendService _httpService { get; set; }

    [Inject]
    IApplicationInsights AppInsights { get; set; }

    [Inject]
    ISnackbar Snackbar { get; set; }

    [Inject]
    IStringLocalizer<Resource> _localizer { get; set; }
    /// <summary>
    /// The record being edited. Each input writes its new value into a property of this object.
    /// </summary>
    [Parameter]
    public DBDomainCAsModel CA { get; set; }
    /// <summary>
    /// Raised with the current CA when the trash button is clicked. This component does not remove
    /// anything itself.
    /// </summary>
    [Parameter]
    public EventCallback<DBDomainCAsModel> DeleteCA { get; set; }

    /// <summary>
    /// Set while a test is in flight and read by BuildTestButton. The handler is an EventCallback
    /// on this component, so Blazor renders again when the awaited post yields and again when it
    /// finishes, which shows and then hides the spinner.
    /// </summary>
    private bool _testingCA = false;
    private async Task TestCAConnectionAsync()
    {
        _testingCA = true;
        // A CA whose agent URL starts with the fixed portal prefix needs a real domain ID before
        // it can be tested, so this path clears the flag and returns.
        if (string.IsNullOrWhiteSpace(CA.DomainID) && CA.AgentURL.StartsWith("https://portal.certservice.example", StringComparison.InvariantCultureIgnoreCase))
        {
            Snackbar.Add(_localizer["Error please enter the domain ID to test an EZCA CA"], Severity.Error);
            _testingCA = false;
            return;
        }
        // Any other CA gets a placeholder domain ID. The value is written into CA itself, so it
        // stays on the record after the test.
        if (string.IsNullOrWhiteSpace(CA.DomainID))
        {
            CA.DomainID = "testDomain";
        }
        try
        {
            // A successful post only means the backend answered. It does not mean the CA
            // connection works.
            var result = await _httpService.PostToBackend(_navigationManager.BaseUri + "api/Subscription/CheckCAConnection", JsonSerializer.Serialize(CA));
            if (result.Success)
            {
                // The outer Message holds a second APIResultModel as JSON, and that inner result
                // decides between the success and error snackbar. A null result becomes a failure.
                result = JsonSerializer.Deserialize<APIResultModel>(result.Message) ?? new APIResultModel(false, "Error contacting server, please try again");

                Snackbar.Add(result.Message, result.Success ? Severity.Success : Severity.Error);
            }
            else
            {
                Snackbar.Add("Error contacting server, please try again", Severity.Error);
            }
        }
        catch (Exception)
        {
            // Any exception from the post or from deserializing ends in the same generic error
            // message.
            Snackbar.Add("Error contacting server, please try again", Severity.Error);
        }

        // The flag is cleared on every path, so the button never stays in the spinning state after
        // a test.
        _testingCA = false;
    }
    private async Task DeleteCAAsync()
    {
        await DeleteCA.InvokeAsync(CA);
    }

    /// <summary>
    /// Each source position has a fixed sequence number, and Blazor's diff uses these to match
    /// elements between renders. Keep them unique within this method and don't renumber them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "card mb-3 ");
        builder.AddAttribute(2, "style", "border-radius: 10px;");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "card-header");
        builder.AddAttribute(5, "style", "background-color: transparent;");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "row");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "col-sm-6 col-lg-6 col-md-6");
        builder.OpenElement(10, "h4");
        builder.AddAttribute(11, "style", "margin-top: 8px;margin-bottom: .5rem;");
        builder.AddContent(12, CA.CAName);
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "col-sm-6 col-lg-6 col-md-6");
        builder.OpenElement(15, "button");
        builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteCAAsync));
        builder.AddAttribute(17, "class", "float-right");
        builder.AddAttribute(18, "style", "border-width: 0px; background-color: transparent; margin: 10px; color:#E74D4D");
        builder.AddMarkupContent(19, "<i class=\"far fa-trash-alt\"></i>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "card-body");
        builder.OpenElement(22, "h5");
        builder.AddContent(23, _localizer["CA Details"].Value);
        builder.CloseElement();
        builder.OpenComponent<EditForm>(24);
        builder.AddComponentParameter(25, "Model", CA);
        // The EditContext is not used. The lambda just returns BuildFormContent as the fragment.
        builder.AddAttribute(26, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// The layout follows the agent URL. If it is empty, only the URL field appears. A
    /// portal-prefixed URL adds a narrow CA ID field and the test button in the same row. Any other
    /// URL adds CA Name, then a second row with Template Name and the test button.
    /// </summary>
    private void BuildFormContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row");
        BuildTextField(builder, 2, "col-sm-12 col-lg-6 col-md-6", "AgentURL", "Agent URL", "Enter Agent URL",
            CA.AgentURL, value => CA.AgentURL = value, () => CA.AgentURL);
        if (!string.IsNullOrWhiteSpace(CA.AgentURL))
        {
            if (!CA.AgentURL.StartsWith("https://portal.certservice.example", StringComparison.InvariantCultureIgnoreCase))
            {
                BuildTextField(builder, 3, "col-sm-12 col-lg-6 col-md-6", "CAName", "CA Name", "Enter CA Name",
                    CA.CAName, value => CA.CAName = value, () => CA.CAName);
            }
            else
            {
                // This binds the same CAName property as the other branch, but with a different
                // sequence number, so changing the kind of URL replaces the field rather than
                // patching it.
                BuildTextField(builder, 4, "col-sm-12 col-lg-3 col-md-3", "CAName", "CA ID", "Enter CA Name EZCA",
                    CA.CAName, value => CA.CAName = value, () => CA.CAName);
                BuildTestButton(builder, 5, "col-sm-12 col-lg-3 col-md-3");
            }
        }
        builder.CloseElement();

        if (!string.IsNullOrWhiteSpace(CA.AgentURL) && !CA.AgentURL.StartsWith("https://portal.certservice.example", StringComparison.InvariantCultureIgnoreCase))
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");
            BuildTextField(builder, 8, "col-sm-12 col-lg-6 col-md-6", "TemplateName", "Template Name", "Enter Template Name",
                CA.TemplateName, value => CA.TemplateName = value, () => CA.TemplateName);
            BuildTestButton(builder, 9, "col-sm-12 col-lg-6 col-md-6");
            builder.CloseElement();
        }
    }

    /// <summary>
    /// The region gives this helper its own sequence numbering, so its numbers 0 to 15 can repeat
    /// across calls, but each call site must pass a distinct sequence. Value, ValueChanged and
    /// ValueExpression together give InputText its two-way binding, and the expression names the
    /// field for validation.
    /// </summary>
    private void BuildTextField(RenderTreeBuilder builder, int sequence, string columnClass, string id, string label, string placeholder,
        string value, Action<string> valueChanged, Expression<Func<string>> valueExpression)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", columnClass);
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "form-group");
        builder.OpenElement(4, "label");
        builder.AddAttribute(5, "for", id);
        // Both the label and the placeholder arrive as resource keys and are localized here.
        builder.AddContent(6, _localizer[label].Value);
        builder.CloseElement();
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "row");
        builder.OpenComponent<InputText>(9);
        builder.AddComponentParameter(10, "id", id);
        builder.AddComponentParameter(11, "class", "form-control");
        builder.AddComponentParameter(12, "Placeholder", _localizer[placeholder].Value);
        builder.AddComponentParameter(13, "Value", value);
        builder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
        builder.AddComponentParameter(15, "ValueExpression", valueExpression);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Draws one of two buttons depending on _testingCA: a disabled button with a spinner, or a
    /// clickable button that starts TestCAConnectionAsync. The two branches use separate sequence
    /// ranges, so the diff treats them as different elements.
    /// </summary>
    private void BuildTestButton(RenderTreeBuilder builder, int sequence, string columnClass)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", columnClass);
        if (_testingCA)
        {
            builder.OpenElement(2, "button");
            builder.AddAttribute(3, "disabled");
            builder.AddAttribute(4, "style", "margin-top: 32px;");
            builder.AddAttribute(5, "class", "btn btn-primary float-left");
            builder.AddMarkupContent(6, "<span class='fa-left fas fa-sync-alt spinning'></span>\n");
            builder.AddContent(7, _localizer["TestingConnection"].Value);
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(8, "button");
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, TestCAConnectionAsync));
            builder.AddAttribute(10, "style", "margin-top: 32px;");
            builder.AddAttribute(11, "class", "btn btn-primary float-left");
            builder.AddContent(12, _localizer["TestConnection"].Value);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseRegion();
    }
}
