// Stand-in for SSHManWeb.Shared's FormatCheckerService: format checks on text the user entered.
namespace SSHManWeb.Shared.Services;

public static class FormatCheckerService
{
    public static bool IsGuid(string? value) => Guid.TryParse(value, out _);
}
