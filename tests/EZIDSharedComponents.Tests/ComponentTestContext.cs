using System.Net;
using System.Text.Json;
using BlazorApplicationInsights;
using BlazorApplicationInsights.Interfaces;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using SSHCertificatesClientSide.Services;
using SSHManWeb.Shared.Models;

namespace EZIDSharedComponents.Tests;

// Each test renders the components with the services that the example registers; the website's API is a
// handler that records each request and answers with Answer, or with Body when set (or fails with Status).
public abstract class ComponentTestContext : BunitContext, IAsyncLifetime
{
    protected FakeWebsite Website { get; } = new();

    protected ComponentTestContext()
    {
        // Loose mode makes MudBlazor's JS calls return default values instead of failing on calls
        // no test set up.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
        Services.AddLocalization();
        Services.AddLogging();
        // Every call the components make through the backend service lands in Website, which
        // records it.
        Services.AddSingleton(new HTTPClientBackendService(new HttpClient(Website)));
        Services.AddScoped<IApplicationInsights, ApplicationInsights>();
    }

    // MudBlazor's services are disposed only asynchronously.
    Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

    Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

    /// <summary>
    /// Stays null until RenderInLayout or ShowDialogAsync renders a provider; tests must do one of
    /// these before reading Dialogs.
    /// </summary>
    protected IRenderedComponent<MudDialogProvider> Dialogs { get; private set; } = null!;

    // Renders the component after the popover and dialog providers that the example's layout holds.
    protected IRenderedComponent<TComponent> RenderInLayout<TComponent>(Action<ComponentParameterCollectionBuilder<TComponent>>? parameters = null)
        where TComponent : IComponent
    {
        // Providers are rendered once per test, so a second RenderInLayout reuses them and dialogs
        // open into a single provider.
        if (Dialogs == null)
        {
            Render<MudPopoverProvider>();
            Dialogs = Render<MudDialogProvider>();
        }
        // Render needs a builder action; the empty one renders the component with its defaults.
        return Render(parameters ?? (_ => { }));
    }

    /// <summary>
    /// Messages in the order shown; a snackbar without a message gives null.
    /// </summary>
    protected List<string?> Snackbars => Services.GetRequiredService<ISnackbar>().ShownSnackbars.Select(s => s.Message).ToList();

    // Opens a dialog through IDialogService as the components do, inside a rendered MudDialogProvider.
    protected async Task<IDialogReference> ShowDialogAsync<TDialog>(DialogParameters parameters) where TDialog : IComponent
    {
        // Reuses the provider from RenderInLayout when there is one; otherwise renders a dialog
        // provider without the popover provider.
        Dialogs ??= Render<MudDialogProvider>();
        IDialogReference dialog = null!;
        // Run on the renderer's dispatcher so the provider can render the dialog; the reference is
        // captured inside the lambda.
        await Dialogs.InvokeAsync(async () => dialog = await Services.GetRequiredService<IDialogService>().ShowAsync<TDialog>("title", parameters));
        return dialog;
    }
}

public class FakeWebsite : HttpMessageHandler
{
    /// <summary>
    /// Recorded in send order with the absolute URL; Body is empty when the request has no content.
    /// </summary>
    public List<(HttpMethod Method, string Url, string Body)> Requests { get; } = new();

    public HttpStatusCode Status { get; set; } = HttpStatusCode.OK;

    public APIResultModel Answer { get; set; } = new(true, "Done by the website");

    public string? Body { get; set; }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var body = request.Content == null ? string.Empty : await request.Content.ReadAsStringAsync(cancellationToken);
        Requests.Add((request.Method, request.RequestUri!.ToString(), body));
        // Body wins over Answer, which lets a test send text that is not an APIResultModel, such
        // as an HTML page with status 200. Answer is serialized with default options, in
        // PascalCase.
        return new HttpResponseMessage(Status) { Content = new StringContent(Body ?? JsonSerializer.Serialize(Answer)) };
    }
}
