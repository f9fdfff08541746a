/*
 * Drives EditDomainCAComponent for one CA. Edits in its fields go straight into the CA object, and
 * Test Connection posts that object to CheckCAConnection and shows the answer. The remove button
 * hands the same object to DeleteCA. An EZCA-style CA shows a CA ID field and no template field.
 */
using System.Text.Json;
using Bunit;
using EZIDSharedComponents.Components;
using EZIDWeb.Shared.Models;
using SSHManWeb.Shared.Models;

namespace EZIDSharedComponents.Tests;

public class EditDomainCAComponentTests : ComponentTestContext
{
    [Fact]
    public void EditsTestsAndRemovesTheCA()
    {
        var ca = new DBDomainCAsModel { AgentURL = "https://ca.contoso.example/agent", CAName = "Contoso CA", TemplateName = "SmartCardLogon", DomainID = "d1" };
        DBDomainCAsModel? removed = null;
        Website.Answer = new APIResultModel(false, "Could not reach Contoso Root");
        var cut = Render<EditDomainCAComponent>(p => p
            .Add(c => c.CA, ca)
            .Add(c => c.DeleteCA, c => removed = c));

        cut.Find("#CAName").Change("Contoso Root");
        cut.Find("button.btn-primary").Click();
        cut.WaitForAssertion(() => Assert.Contains("Could not reach Contoso Root", Snackbars));
        // An HTML page with a success status must be reported as the generic server error, not
        // shown as text.
        Website.Body = "<html>Sign in</html>";
        cut.Find("button.btn-primary").Click();
        cut.WaitForAssertion(() => Assert.Contains("Error contacting server, please try again", Snackbars));
        // After the failed call the button reads Test Connection again.
        Assert.Equal("Test Connection", cut.Find("button.btn-primary").TextContent);
        cut.Find("button.float-right").Click();

        // Only the two connection tests reach the website; removing the CA sends no request.
        Assert.Equal(2, Website.Requests.Count);
        var request = Website.Requests[0];
        Assert.Equal((HttpMethod.Post, "http://localhost/api/Subscription/CheckCAConnection"), (request.Method, request.Url));
        // The posted body already carries the edited name, so the field change was written into
        // the CA before the click.
        Assert.Equal("Contoso Root", JsonSerializer.Deserialize<DBDomainCAsModel>(request.Body)!.CAName);
        Assert.Same(ca, removed);
    }

    [Fact]
    public void EZCACAShowsItsIDFieldWithoutTemplate()
    {
        var ca = new DBDomainCAsModel { AgentURL = "https://portal.certservice.example/ca/1", CAName = "ezca-id" };
        var cut = Render<EditDomainCAComponent>(p => p.Add(c => c.CA, ca));

        Assert.Equal("CA ID", cut.Find("label[for=CAName]").TextContent);
        Assert.Empty(cut.FindAll("#TemplateName"));
    }
}
