// Stand-in for SSHManWeb.Shared's SupportRequestModel: the support request that SupportComponent fills and sends.
using System.ComponentModel.DataAnnotations;

namespace SSHManWeb.Shared.Models;

public class SupportRequestModel
{
    [Required(ErrorMessage = "Please enter your email address")]
    [EmailAddress(ErrorMessage = "Please enter a valid email address")]
    public string? ContactEmail { get; set; }

    [Phone(ErrorMessage = "Please enter a valid phone number")]
    public string? ContactPhone { get; set; }

    [Required(ErrorMessage = "Please describe what you need help with")]
    public string? SupportQuery { get; set; }

    public bool CallPrefered { get; set; }
}
