/*
 * Receives a list of smartcards from its parent and confirms deleting one through a generic delete
 * dialog before passing that card to the parent's DeleteSC callback, so the removal itself happens
 * outside this component.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using SSHCertificatesClientSide.Services;
using System.Net.Http.Json;
using System.Text.Json;
using MudBlazor;
using EZIDWeb.Shared.Models;
using BlazorApplicationInsights;
using BlazorApplicationInsights.Interfaces;
using Microsoft.Extensions.Localization;

namespace EZIDSharedComponents.Components;
public partial class SCComponent : ComponentBase
{
    [Inject]
    private IApplicationInsights? AppInsights { get; set; }
    [Inject]
    private ISnackbar? Snackbar { get; set; }
    [Inject]
    private IStringLocalizer<EZIDSharedComponents.ResourceFiles.Resource>? _localizer { get; set; }
    [Inject]
    private IDialogService? _dialogService { get; set; }

    [Parameter] public List<SmartcardDetailsModel>? ExistingSCs { get; set; }
    [Parameter]
    public EventCallback<SmartcardDetailsModel> DeleteSC { get; set; }

    /// <summary>
    /// Depends on the injected localizer and dialog service being set, because the null-forgiving
    /// operators lead to an exception when either is null.
    /// </summary>
    private async Task DeleteSCAsync(SmartcardDetailsModel sc)
    {
        string message = _localizer!["DeleteSCDescription"];
        string heading = _localizer["DeleteSC"];
        DialogParameters parameters = new DialogParameters() { { "Title", heading }, { "Description", message } };
        var dialog = await _dialogService!.ShowAsync<Components.DeleteGenericDialogComponent>(_localizer["DeleteSC"], parameters);
        var result = await dialog.Result;
        // Only a confirmed dialog reaches the callback; a cancelled one does nothing.
        if (!result.Canceled)
        {
            await DeleteSC.InvokeAsync(sc);
        }
    }
}
