// Stand-in for SSHCertificatesClientSide's HTTPClientBackendService: sends the components' calls to the website's API
// and answers (true, the response body) on a success status, else (false, a short English error).
using System.Text;
using SSHManWeb.Shared.Models;

namespace SSHCertificatesClientSide.Services;

public class HTTPClientBackendService(HttpClient httpClient)
{
    public Task<APIResultModel> CallGetApiAsync(string url) => SendAsync(new HttpRequestMessage(HttpMethod.Get, url));

    public Task<APIResultModel> PostToBackend(string url, string jsonBody) =>
        SendAsync(new HttpRequestMessage(HttpMethod.Post, url)
        {
            Content = new StringContent(jsonBody, Encoding.UTF8, "application/json")
        });

    public Task<APIResultModel> SendDelete(string url) => SendAsync(new HttpRequestMessage(HttpMethod.Delete, url));

    private async Task<APIResultModel> SendAsync(HttpRequestMessage request)
    {
        try
        {
            using var response = await httpClient.SendAsync(request);
            if (response.IsSuccessStatusCode)
            {
                return new APIResultModel(true, await response.Content.ReadAsStringAsync());
            }
            return new APIResultModel(false, $"Error contacting server: {(int)response.StatusCode} {response.ReasonPhrase}");
        }
        catch (HttpRequestException)
        {
            return new APIResultModel(false, "Error contacting server, please try again");
        }
    }
}
