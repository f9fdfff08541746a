// Stand-in for SSHManWeb.Shared's APIResultModel: the success flag and message that the website's API answers with.
namespace SSHManWeb.Shared.Models;

public class APIResultModel
{
    public APIResultModel() { }

    public APIResultModel(bool success, string message)
    {
        Success = success;
        Message = message;
    }

    public bool Success { get; set; }

    public string Message { get; set; } = string.Empty;
}
