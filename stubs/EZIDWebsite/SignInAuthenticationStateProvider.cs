// Stand-in for the website's sign-in: always one signed-in user, whose preferred_username claim is read from
// configuration (SignIn:PreferredUsername in the example's appsettings.json).
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;

namespace EZIDWebsite;

public class SignInAuthenticationStateProvider(IConfiguration configuration) : AuthenticationStateProvider
{
    public override Task<AuthenticationState> GetAuthenticationStateAsync()
    {
        var identity = new ClaimsIdentity(
            [new Claim("preferred_username", configuration["SignIn:PreferredUsername"] ?? string.Empty)],
            authenticationType: "StandIn");
        return Task.FromResult(new AuthenticationState(new ClaimsPrincipal(identity)));
    }
}
