/*
 * Builds and runs a server-rendered Blazor app with interactive server components. It registers
 * MudBlazor, localization, a typed HTTP client for the backend, Application Insights and sign-in
 * based authentication state, then maps static assets, the website API and the App root component.
 */
using BlazorApplicationInsights;
using BlazorApplicationInsights.Interfaces;
using Example.Components;
using EZIDWebsite;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor.Services;
using SSHCertificatesClientSide.Services;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddMudServices();
builder.Services.AddLocalization();
builder.Services.AddHttpClient<HTTPClientBackendService>();
builder.Services.AddScoped<IApplicationInsights, ApplicationInsights>();
builder.Services.AddAuthorizationCore();
builder.Services.AddCascadingAuthenticationState();
// Scoped, so each user connection gets its own sign-in state provider, which the cascading
// authentication state reads.
builder.Services.AddScoped<AuthenticationStateProvider, SignInAuthenticationStateProvider>();

var app = builder.Build();

app.UseAntiforgery();
app.MapStaticAssets();
app.MapWebsiteApi();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();
