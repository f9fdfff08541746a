/*
 * Code-behind for a domain's authentication methods, with a callback parameter for toggling smart
 * card use and a check of the domain's TAP connection through the backend API. The check validates
 * the domain ID as a GUID, calls the CheckTAPConnection endpoint relative to the app's base URI,
 * unwraps the nested result and reports it in a snackbar, with a busy flag raised while the check
 * runs.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using SSHCertificatesClientSide.Services;
using SSHManWeb.Shared.Services;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace EZIDSharedComponents.Components
{
    public partial class AuthMethodsComponent : ComponentBase
    {
        [Parameter] public EZIDWeb.Shared.Models.DBDomainInfo Domain { get; set; }
        [Parameter] public EventCallback<bool> EnableDisableSmartCard { get; set; }

        private bool _testingTAP;

        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] HTTPClientBackendService _httpService { get; set; }
        [Inject] Microsoft.Extensions.Localization.IStringLocalizer<EZIDSharedComponents.ResourceFiles.Resource> _localizer { get; set; }
        [Inject] ISnackbar Snackbar { get; set; }

        private async Task TestTAPConnectionAsync()
        {
            _testingTAP = true;
            if (!FormatCheckerService.IsGuid(Domain.DomainID))
            {
                Snackbar.Add(_localizer["Error please enter the domain ID"], Severity.Error);
            }
            else
            {
                // DomainID is appended to the query string unencoded, since it has already passed
                // the GUID check.
                var apiResult = await _httpService.CallGetApiAsync(_navigationManager.BaseUri + "api/Subscription/CheckTAPConnection?domainID=" + Domain.DomainID);
                if (apiResult.Success)
                {
                    // On transport success, Message carries the endpoint's own serialized
                    // APIResultModel, so the outer result is replaced by the inner one, and a null
                    // deserialization becomes a failure result.
                    apiResult = JsonSerializer.Deserialize<SSHManWeb.Shared.Models.APIResultModel>(apiResult.Message) ?? new SSHManWeb.Shared.Models.APIResultModel(false, "Error contacting server, please try again");
                    Snackbar.Add(apiResult.Message, apiResult.Success ? Severity.Success : Severity.Error);
                }
                else
                {
                    // The failure text is used as a localizer key, so text with no resource entry
                    // is shown unchanged.
                    Snackbar.Add(_localizer[apiResult.Message], Severity.Error);
                }
            }
            _testingTAP = false;
        }

        
    }
}
