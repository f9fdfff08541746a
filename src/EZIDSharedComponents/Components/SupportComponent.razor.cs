using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text.Json;
using MudBlazor;
using SSHCertificatesClientSide.Services;
using SSHManWeb.Shared.Models;
using SSHManWeb.Shared.Services;

namespace EZIDSharedComponents.Components;

public partial class SupportComponent : ComponentBase
{
    [Inject]
    HTTPClientBackendService _httpService { get; set; }
    [Inject]
    NavigationManager _navigationManager { get; set; }
    [Inject]
    ISnackbar? Snackbar { get; set; }
    [Inject]
    AuthenticationStateProvider? _authenticationStateProvider { get; set; }
    [Inject]
    IStringLocalizer<ResourceFiles.Resource> _localizer { get; set; }

    protected string[] _contactOptions = ["Phone Call", "Email"];

    protected bool _submitEnabled;
    protected bool CallingServer;
    protected string _selectedContactMethod = "Email";
    protected string _serverResponse;

    protected SupportRequestModel? _supportReq;

    protected override void OnInitialized()
    {
        _serverResponse = string.Empty;
        // Must be created here, because OnParametersSetAsync runs after OnInitialized and writes
        // ContactEmail into this instance.
        _supportReq = new SupportRequestModel();
    }
    protected override async Task OnParametersSetAsync()
    {
        await GetClaimsPrincipalData();
        await base.OnParametersSetAsync();
    }
    private async Task GetClaimsPrincipalData()
    {
        var user = (await _authenticationStateProvider!.GetAuthenticationStateAsync()).User;

        if (user.Identity?.IsAuthenticated ?? false)
        {
            // Runs on every parameter set, so each time the preferred_username claim replaces the
            // email. If the claim is absent, null is assigned.
            _supportReq!.ContactEmail = user.FindFirst(c => c.Type == "preferred_username")?.Value;
        }
    }
    private void CheckIfValid()
    {
        _submitEnabled = ObjectValidationService.ValidateSupportReq(_supportReq!).Success;
        StateHasChanged();
    }
    private void ContactMethodToggled(string value)
    {
        _selectedContactMethod = value;
        // Only an exact match, ignoring case, of the "Phone Call" entry in _contactOptions sets
        // the flag. Every other value, such as "Email", clears it.
        _supportReq!.CallPrefered = value.Equals("Phone Call", StringComparison.InvariantCultureIgnoreCase);
        _submitEnabled = ObjectValidationService.ValidateSupportReq(_supportReq).Success;
    }
    private async Task SubmitRequestAsync()
    {
        CallingServer = true;

        // Cleared before the call so that a failed request leaves no earlier success message
        // showing.
        _serverResponse = string.Empty;

        var response = await _httpService.PostToBackend(
            _navigationManager.BaseUri + "api/Support/SubmitSupportRequest",
            JsonSerializer.Serialize(_supportReq));

        // Success here covers only the transport. The body carries its own Success flag, which is
        // checked next.
        if (response.Success)
        {
            // A JSON body of "null" falls back to a failed result, so the user still sees an
            // error.
            var serverResponse = JsonSerializer.Deserialize<APIResultModel>(response.Message) ?? new APIResultModel(false, "Error contacting server, please try again");
            if (serverResponse.Success is false)
            {
                Snackbar!.Add(serverResponse.Message, Severity.Error);
            }
            else
            {
                _serverResponse = serverResponse.Message;
                Snackbar!.Add(serverResponse.Message, Severity.Success);
            }
        }
        else
        {
            Snackbar!.Add(response.Message, Severity.Error);
        }

        CallingServer = false;
    }
}
