/*
 * Edits one domain's settings in a Blazor form. The incoming parameter lists are copied into local
 * lists for clearances and other domains, where each entry's Success flag marks whether it is
 * selected. Saving joins the selected entries back into comma-separated strings on
 * Domain.DomainSettings, validates the whole model, posts it to the backend and asks the parent to
 * refresh through RefreshDomains. CAs are staged in _newCA and can be tested against the backend.
 * They are added to or removed from Domain.CAs only in memory until the domain is saved. Deleting
 * asks for confirmation in a dialog first, and server errors and exceptions end in a snackbar
 * message.
 */
using BlazorApplicationInsights;
using BlazorApplicationInsights.Interfaces;
using EZIDWeb.Shared.Models;
using EZIDWeb.Shared.Services;
using CyretroUIShared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SSHCertificatesClientSide.Services;
using SSHManWeb.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace EZIDSharedComponents.Components
{
    public partial class EditDomainComponent : ComponentBase
    {
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private HTTPClientBackendService _httpService { get; set; }
        [Inject] private IApplicationInsights AppInsights { get; set; }
        [Inject] private ISnackbar Snackbar { get; set; }
        [Inject] private IStringLocalizer<ResourceFiles.Resource> _localizer { get; set; }
        [Inject] private IDialogService _dialogService { get; set; }
        [Parameter] public DomainDetailsModel Domain { get; set; }
        [Parameter] public EventCallback<bool> RefreshDomains { get; set; }
        [Parameter] public bool BlockGovIDs { get; set; }
        [Parameter] public List<APIResultModel> AvailableDomains { get; set; }
        [Parameter] public List<APIResultModel> AvailableClearances { get; set; }
        [Parameter] public string TenantID {get; set;}


        /// <summary>
        /// Local selection lists. Message holds the clearance or domain ID and Success is reused as
        /// the checked state, so the parent's objects are not changed when a box is toggled.
        /// </summary>
        private List<APIResultModel> _availableDomains = new();
        private List<APIResultModel> _availableClearances = new();
        /// <summary>
        /// CA being entered in the form. It gets a fresh instance after it is added to Domain.CAs,
        /// and after a successful save or delete.
        /// </summary>
        private DBDomainCAsModel _newCA = new();
        /// <summary>
        /// True while a save runs. Every exit path of SaveDomainAsync sets it back to false,
        /// including the early return on failed validation.
        /// </summary>
        private bool _saving = false;
        /// <summary>
        /// True while a CA test runs. It is reset both on the early refusal and after the request.
        /// </summary>
        private bool _testingCA = false;

        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            // Both lists are cleared and rebuilt on every parameter update, so unsaved checkbox
            // changes are lost when the parent passes parameters again.
            _availableClearances.Clear();
            _availableDomains.Clear();
            foreach (var clearance in AvailableClearances)
            {
                _availableClearances.Add(new APIResultModel(false, clearance.Message));
            }
            foreach (var domain in AvailableDomains)
            {
                // The domain being edited is left out so it is not offered as one of its own other
                // domains.
                if (!Domain.DomainSettings.DomainID.Equals(domain.Message))
                {
                    _availableDomains.Add(new APIResultModel(false, domain.Message));
                }
            }
            // Marks stored clearances as selected. A stored value missing from the available list
            // is appended already checked, so saving without changes keeps it. For example, stored
            // "A,B" with available [A] gives [A checked, B checked]. Split does not trim, so " B"
            // would not match "B" and would become its own entry.
            if (!string.IsNullOrWhiteSpace(Domain.DomainSettings.ClearanceRequirenments))
            {
                var existingClearances = Domain.DomainSettings.ClearanceRequirenments.Split(',');
                foreach(var existingClearance in existingClearances)
                {
                    var availClear = _availableClearances.FirstOrDefault(i => i.Message.Equals(existingClearance));
                    if (availClear == null)
                    {
                        _availableClearances.Add(new APIResultModel(true, existingClearance));
                    }
                    else
                    {
                        availClear.Success = true;
                    }
                }
            }
            // Stored other domains are read only when MFAOtherDomains is on. Otherwise
            // AllowedOtherDomains is ignored and nothing starts checked; missing values are
            // appended checked, as with clearances.
            if (Domain.DomainSettings.MFAOtherDomains && !string.IsNullOrWhiteSpace(Domain.DomainSettings.AllowedOtherDomains))
            {
                var existingDomains = Domain.DomainSettings.AllowedOtherDomains.Split(',');
                foreach (var otherDomain in existingDomains)
                {
                    var availDomain = _availableDomains.FirstOrDefault(i => i.Message.Equals(otherDomain));
                    if (availDomain == null)
                    {
                        _availableDomains.Add(new APIResultModel(true, otherDomain));
                    }
                    else
                    {
                        availDomain.Success = true;
                    }
                }
            }
        }

        /// <summary>
        /// Writes straight into the shared Domain model and re-renders. The change reaches the
        /// server only with the next save.
        /// </summary>
        void EnableDisableSmartCard(bool enabled)
        {
            Domain.DomainSettings.SmartCardEnabled = enabled;
            StateHasChanged();
        }

        /// <summary>
        /// Fills the $DOMAIN$ placeholder in the localized description with the domain name, shows
        /// the confirmation dialog and calls DeleteDomainAsync only when the dialog is not
        /// canceled.
        /// </summary>
        private async Task DeleteDomainPressedAsync()
        {
            string description = _localizer["DeleteDomainDescription"];
            description = description.Replace("$DOMAIN$", Domain.DomainSettings.DomainName);
            string title = _localizer["Delete Domain"];
            var parameters = new DialogParameters
            {
                ["Title"] = title,
                ["Description"] = description
            };
            var dialog = await _dialogService.Show<DeleteGenericDialogComponent>(_localizer["Delete Domain"], parameters).Result;
            if (!dialog.Canceled)
            {
                await DeleteDomainAsync();
            }
        }

        private async Task DeleteDomainAsync()
        {
            try
            {
                // The domain ID is appended to the query string as it is, without URL encoding.
                var apiResponse = await _httpService.SendDelete(_navigationManager.BaseUri + "api/Subscription/DeleteDomain?domainID=" + Domain.DomainSettings.DomainID);
                if (apiResponse.Success)
                {
                    // apiResponse.Success only means the request went through, and the inner
                    // result decides the outcome. A null deserialization falls back to a failure
                    // result, so the null check below always passes.
                    var otherResult = JsonSerializer.Deserialize<APIResultModel>(apiResponse.Message) ?? new APIResultModel(false, "Error contacting server, please try again");
                    if (otherResult != null)
                    {
                        Snackbar.Add(otherResult.Message, otherResult.Success ? Severity.Success : Severity.Error);
                        if (otherResult.Success)
                        {
                            _newCA = new DBDomainCAsModel();
                            await RefreshDomains.InvokeAsync(true);
                        }
                    }
                }
                else
                {
                    Snackbar.Add("Error contacting server, please try again", Severity.Error);
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including a JsonException from an unparsable response, are sent to
                // telemetry with only their message text and then shown as a generic error.
                var appInsightsException = new BlazorApplicationInsights.Models.Error()
                {
                    Name = "Error deleting Domain",
                    Message = ex.Message,
                };
                await AppInsights.TrackException(new BlazorApplicationInsights.Models.ExceptionTelemetry()
                {
                    Exception = appInsightsException,
                    SeverityLevel = BlazorApplicationInsights.Models.SeverityLevel.Error
                });
                Snackbar.Add("Error contacting server, please try again", Severity.Error);
            }
        }

        private async Task SaveDomainAsync()
        {
            try
            {
                _saving = true;
                // Rebuilds the stored string from the checked entries. For example, checked [d1,
                // d3] gives AllowedOtherDomains "d1,d3" with MFAOtherDomains true; with none
                // checked the flag is turned off and the string emptied.
                var selectedDomains = _availableDomains.Where(i => i.Success).ToList();
                if (selectedDomains.Any())
                {
                    Domain.DomainSettings.MFAOtherDomains = true;
                    Domain.DomainSettings.AllowedOtherDomains = string.Join(',', selectedDomains.Select(x => x.Message));
                }
                else
                {
                    Domain.DomainSettings.MFAOtherDomains = false;
                    Domain.DomainSettings.AllowedOtherDomains = string.Empty;
                }
                // Checked clearances are joined the same way, and none checked stores an empty
                // string.
                var selectedClearances = _availableClearances.Where(i => i.Success).ToList();
                if (selectedClearances.Any())
                {
                    Domain.DomainSettings.ClearanceRequirenments = string.Join(',', selectedClearances.Select(x => x.Message));
                }
                else
                {
                    Domain.DomainSettings.ClearanceRequirenments = string.Empty;
                }
                // Validation runs after the strings are rebuilt, so Domain already holds the new
                // values even when validation fails and nothing is posted.
                var validationResponse = EZIDValidationService.ValidateDomainDetails(Domain);
                if (!validationResponse.Success)
                {
                    Snackbar.Add(validationResponse.Message, Severity.Error);
                    _saving = false;
                    return;
                }

                // The whole Domain is sent in one request, including CAs added or removed in
                // memory.
                var apiResponse = await _httpService.PostToBackend(_navigationManager.BaseUri + "api/Subscription/EditDomain",
                JsonSerializer.Serialize(Domain));
                if (apiResponse.Success)
                {
                    var results = JsonSerializer.Deserialize<APIResultModel>(apiResponse.Message) ?? new APIResultModel(false, "Error contacting server, please try again");
                    if (results != null)
                    {
                        Snackbar.Add(results.Message, results.Success ? Severity.Success : Severity.Error);
                        if (results.Success)
                        {
                            // On success the staged CA is reset and the parent is told to reload
                            // its domains.
                            _newCA = new DBDomainCAsModel();
                            await RefreshDomains.InvokeAsync(true);
                        }
                    }
                }
                else
                {
                    Snackbar.Add("Error contacting server, please try again", Severity.Error);
                }
            }
            catch (Exception ex)
            {
                var appInsightsException = new BlazorApplicationInsights.Models.Error()
                {
                    Name = "Error saving Domain Changes",
                    Message = ex.Message,
                };
                await AppInsights.TrackException(new BlazorApplicationInsights.Models.ExceptionTelemetry()
                {
                    Exception = appInsightsException,
                    SeverityLevel = BlazorApplicationInsights.Models.SeverityLevel.Error
                });
                Snackbar.Add("Error contacting server, please try again", Severity.Error);
            }
            _saving = false;
        }

        private async Task TestCAConnectionAsync()
        {
            _testingCA = true;
            // The test always uses the edited domain's ID. When that ID is blank and the agent URL
            // starts with the checked prefix, the test is refused. For any other URL a blank ID is
            // replaced with the fixed value "testDomain", which stays on _newCA after the test.
            _newCA.DomainID = Domain.DomainSettings.DomainID;
            if (string.IsNullOrWhiteSpace(_newCA.DomainID) && _newCA.AgentURL.StartsWith("https://portal.certservice.example", StringComparison.InvariantCultureIgnoreCase))
            {
                Snackbar.Add(_localizer["Error please enter the domain ID to test an EZCA CA"], Severity.Error);
                _testingCA = false;
                return;
            }
            if (string.IsNullOrWhiteSpace(_newCA.DomainID))
            {
                _newCA.DomainID = "testDomain";
            }
            try
            {
                var apiResponse = await _httpService.PostToBackend(_navigationManager.BaseUri + "api/Subscription/CheckCAConnection",
                JsonSerializer.Serialize(_newCA));
                if (apiResponse.Success)
                {
                    // The outer response variable is reused to hold the inner result parsed from
                    // its Message.
                    apiResponse = JsonSerializer.Deserialize<APIResultModel>(apiResponse.Message) ?? new APIResultModel(false, "Error contacting server, please try again");
                    Snackbar.Add(apiResponse.Message, apiResponse.Success ? Severity.Success : Severity.Error);
                }
                else
                {
                    Snackbar.Add("Error contacting server, please try again", Severity.Error);
                }
            }
            catch (Exception)
            {
                // Unlike save and delete, failures here are shown but not sent to telemetry.
                Snackbar.Add("Error contacting server, please try again", Severity.Error);
            }
            _testingCA = false;
        }

        private void DeleteCA(DBDomainCAsModel ca)
        {
            // CAs are matched by CAName, so only the first CA with that name is removed. The
            // removal stays in memory until SaveDomainAsync posts Domain.
            var selectedCA = Domain.CAs.FirstOrDefault(e => e.CAName == ca.CAName);
            if (selectedCA != null)
            {
                Domain.CAs.Remove(selectedCA);
            }
        }

        private void AddCA()
        {
            // The staged CA is validated against the domain's ID. On success that same object goes
            // into Domain.CAs, and _newCA gets a new instance so later form edits do not change
            // the added entry.
            var validationResponse = EZIDValidationService.ValidateDomainCA(_newCA, Domain.DomainSettings.DomainID);
            if (validationResponse.Success)
            {
                Domain.CAs.Add(_newCA);
                _newCA = new DBDomainCAsModel();
            }
            else
            {
                Snackbar.Add(validationResponse.Message, Severity.Error);
            }
        }


        void KeyTypeChanged(string keyType)
        {
            // Only updates the in-memory setting. Nothing is sent until the domain is saved.
            Domain.DomainSettings.KeyType = keyType;
        }

        private void SCAdminsChanged()
        {
            //nothing really happens here just a required callback in some admin components
        }
    }
}
