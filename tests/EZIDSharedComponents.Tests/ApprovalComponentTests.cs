/*
 * Renders ApprovalComponent with a list of smart card requests and checks two things. Each row's
 * approve and deny buttons hand that request to ApproveDeny with Approved set to match the button.
 * An empty list shows a fixed heading and no rows.
 */
using Bunit;
using EZIDSharedComponents.Components;
using EZIDWeb.Shared.Models;

namespace EZIDSharedComponents.Tests;

public class ApprovalComponentTests : ComponentTestContext
{
    [Fact]
    public void ApproveAndDenyHandTheRequestOnWithApprovedSet()
    {
        var requests = new List<DBSCRequestModel>
        {
            new() { RequestID = "REQ-1", Requester = "jo@contoso.example", SCType = "YubiKey 5C" },
            new() { RequestID = "REQ-2", Requester = "sam@contoso.example", SCType = "YubiKey 5 NFC", Approved = true }
        };
        var handed = new List<(string, bool)>();
        var cut = Render<ApprovalComponent>(p => p
            .Add(c => c.PendingRequests, requests)
            .Add(c => c.ApproveDeny, r => handed.Add((r.RequestID, r.Approved))));

        Assert.Equal(2, cut.FindAll("tbody tr").Count);
        Assert.Contains("sam@contoso.example", cut.Markup);
        // Approve the first row and deny the second. REQ-2 starts with Approved true, so the
        // expected (REQ-2, false) shows that deny clears the flag rather than leaving it as it
        // was.
        cut.FindAll("button.btn-primary")[0].Click();
        cut.FindAll("button.btn-danger")[1].Click();

        Assert.Equal([("REQ-1", true), ("REQ-2", false)], handed);
    }

    [Fact]
    public void NoRequestsShowsTheResourceText()
    {
        var cut = Render<ApprovalComponent>(p => p.Add(c => c.PendingRequests, new List<DBSCRequestModel>()));

        Assert.Equal("There are no pending smart card requests.", cut.Find("h4").TextContent);
    }
}
