/*
 * Code-behind for a list of pending requests in which the parent decides each one. Approving or
 * denying sets the request's Approved flag, records it as the in-flight request, passes it to the
 * parent's ApproveDeny callback and then clears it.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace EZIDSharedComponents.Components
{
    public partial class ApprovalComponent : ComponentBase
    {
        /// <summary>
        /// Holds the request whose callback is being awaited; it is reset to null once that
        /// callback completes.
        /// </summary>
        private EZIDWeb.Shared.Models.DBSCRequestModel? _pendingReq;
        [Inject] ISnackbar Snackbar { get; set; }
        [Inject] Microsoft.Extensions.Localization.IStringLocalizer<EZIDSharedComponents.ResourceFiles.Resource> _localizer { get; set; }

        [Parameter] public List<EZIDWeb.Shared.Models.DBSCRequestModel> PendingRequests { get; set; }
        [Parameter] public EventCallback<EZIDWeb.Shared.Models.DBSCRequestModel> ApproveDeny { get; set; }

        private async Task ApproveReqAsync(EZIDWeb.Shared.Models.DBSCRequestModel request)
        {
            request.Approved = true;
            _pendingReq = request;
            await ApproveDeny.InvokeAsync(request);
            _pendingReq = null;
        }
        
        private async Task DenyReqAsync(EZIDWeb.Shared.Models.DBSCRequestModel request)
        {
            // Denial still goes through the same ApproveDeny callback, so the parent tells the
            // outcomes apart only by Approved.
            request.Approved = false;
            _pendingReq = request;
            await ApproveDeny.InvokeAsync(request);
            _pendingReq = null;
        }
    }
}
