// Stand-in for SSHManWeb.Shared's ObjectValidationService: validates a support request before it is sent.
using System.ComponentModel.DataAnnotations;
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

public static class ObjectValidationService
{
    public static APIResultModel ValidateSupportReq(SupportRequestModel request)
    {
        var errors = new List<ValidationResult>();
        if (!Validator.TryValidateObject(request, new ValidationContext(request), errors, validateAllProperties: true))
        {
            return new APIResultModel(false, errors[0].ErrorMessage ?? "Invalid support request");
        }
        if (request.CallPrefered && string.IsNullOrWhiteSpace(request.ContactPhone))
        {
            return new APIResultModel(false, "Please enter a phone number to be called on");
        }
        return new APIResultModel(true, "Valid support request");
    }
}
