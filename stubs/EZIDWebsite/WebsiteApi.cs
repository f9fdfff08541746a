// Stand-in for the website's server API (api/Subscription/..., api/Support/...). The real server talks to the
// tenant and to the CA; this one answers each call from the request it got, as an APIResultModel in
// System.Text.Json's default (PascalCase) form, which is how the components read it.
using System.Text.Json;
using EZIDWeb.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using SSHManWeb.Shared.Models;
using SSHManWeb.Shared.Services;

namespace EZIDWebsite;

public static class WebsiteApi
{
    public static IEndpointRouteBuilder MapWebsiteApi(this IEndpointRouteBuilder app)
    {
        app.MapGet("api/Subscription/CheckTAPConnection", (string domainID) => FormatCheckerService.IsGuid(domainID)
            ? Answer(true, $"Tenant {domainID} reached: the permissions are granted")
            : Answer(false, $"No tenant has the ID {domainID}"));

        app.MapPost("api/Subscription/EditDomain", (DomainDetailsModel domain) =>
            Answer(true, $"Domain {domain.DomainSettings.DomainName} saved with {domain.CAs.Count} CA(s)"));

        app.MapDelete("api/Subscription/DeleteDomain", (string domainID) =>
            Answer(true, $"Domain {domainID} deleted"));

        app.MapPost("api/Subscription/CheckCAConnection", (DBDomainCAsModel ca) =>
            Uri.TryCreate(ca.AgentURL, UriKind.Absolute, out var agentURL) && agentURL.Scheme == Uri.UriSchemeHttps && !string.IsNullOrWhiteSpace(ca.CAName)
                ? Answer(true, $"Connected to {ca.CAName} at {ca.AgentURL}")
                : Answer(false, $"Could not connect to CA '{ca.CAName}' at '{ca.AgentURL}'"));

        app.MapPost("api/Support/SubmitSupportRequest", (SupportRequestModel request) =>
            Answer(true, request.CallPrefered
                ? $"Support request received: we will call you at {request.ContactPhone}"
                : $"Support request received: we will email you at {request.ContactEmail}"));

        return app;
    }

    private static IResult Answer(bool success, string message) =>
        Results.Json(new APIResultModel(success, message), JsonSerializerOptions.Default);
}
