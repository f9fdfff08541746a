/*
 * Opens each dialog through ShowDialogAsync inside the shared dialog provider, clicks one of its
 * buttons, and then awaits the dialog result. The confirming button closes the dialog with the
 * Description as result data. The other button cancels it.
 */
using Bunit;
using EZIDSharedComponents.Components;
using MudBlazor;

namespace EZIDSharedComponents.Tests;

public class DialogTests : ComponentTestContext
{
    private static DialogParameters Parameters() => new()
    {
        ["Title"] = "Delete Domain",
        ["Description"] = "Delete contoso.example?",
        ["ButtonText"] = "Go"
    };

    [Fact]
    public async Task DeleteDialogClosesOkOnDeleteAndCancelsOnCancel()
    {
        // This dialog is clicked before the next one is shown. The cancelled one gets no
        // parameters at all, so cancelling needs neither Title nor Description.
        var deleted = await ShowDialogAsync<DeleteGenericDialogComponent>(new DialogParameters { ["Title"] = "Delete Domain", ["Description"] = "Delete contoso.example?" });
        Assert.Contains("Delete contoso.example?", Dialogs.Markup);
        Dialogs.Find("button.btn-danger").Click();
        var cancelled = await ShowDialogAsync<DeleteGenericDialogComponent>(new DialogParameters());
        Dialogs.Find("button.btn-primary").Click();

        var result = await deleted.Result;
        Assert.False(result!.Canceled);
        // Deleting returns the Description text as the result data, not a flag.
        Assert.Equal("Delete contoso.example?", result.Data);
        Assert.True((await cancelled.Result)!.Canceled);
    }

    [Fact]
    public async Task PhoneAuthDialogShowsItsTextAndPictureAndClosesOk()
    {
        var dialog = await ShowDialogAsync<PhoneAuthDialog>(Parameters());

        Assert.Contains("Delete Domain", Dialogs.Markup);
        Assert.Contains("Delete contoso.example?", Dialogs.Markup);
        // The picture is a fixed image path that does not come from the dialog parameters.
        Assert.Equal("images/app/QRScan.gif", Dialogs.Find("img").GetAttribute("src"));
        Dialogs.Find("button.btn-primary").Click();

        Assert.False((await dialog.Result)!.Canceled);
    }

    [Fact]
    public async Task PrimaryDialogClosesOkOnItsButtonAndCancelsOnCancel()
    {
        var accepted = await ShowDialogAsync<PrimaryGenericDialogComponent>(Parameters());
        Dialogs.Find("button.btn-primary").Click();
        var cancelled = await ShowDialogAsync<PrimaryGenericDialogComponent>(Parameters());
        // Here cancel is the outline button, whereas in the delete dialog cancel is the primary
        // button and delete is the danger button.
        Dialogs.Find("button.btn-outline-primary").Click();

        Assert.Equal("Delete contoso.example?", (await accepted.Result)!.Data);
        Assert.True((await cancelled.Result)!.Canceled);
    }
}
