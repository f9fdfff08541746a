// Stand-in for the BlazorApplicationInsights package (not served here): the telemetry service is replaced by
// IApplicationInsights.TrackException writing the exception to an ILogger.
using BlazorApplicationInsights.Interfaces;
using BlazorApplicationInsights.Models;
using Microsoft.Extensions.Logging;

namespace BlazorApplicationInsights.Interfaces
{
    public interface IApplicationInsights
    {
        Task TrackException(ExceptionTelemetry exception);
    }
}

namespace BlazorApplicationInsights.Models
{
    public class Error
    {
        public string? Name { get; set; }
        public string? Message { get; set; }
    }

    public class ExceptionTelemetry
    {
        public Error? Exception { get; set; }
        public SeverityLevel? SeverityLevel { get; set; }
    }

    public enum SeverityLevel
    {
        Verbose,
        Information,
        Warning,
        Error,
        Critical
    }
}

namespace BlazorApplicationInsights
{
    public class ApplicationInsights(ILogger<ApplicationInsights> logger) : IApplicationInsights
    {
        public Task TrackException(ExceptionTelemetry exception)
        {
            var level = exception.SeverityLevel switch
            {
                SeverityLevel.Verbose => LogLevel.Trace,
                SeverityLevel.Information => LogLevel.Information,
                SeverityLevel.Warning => LogLevel.Warning,
                SeverityLevel.Critical => LogLevel.Critical,
                _ => LogLevel.Error
            };
            logger.Log(level, "{Name}: {Message}", exception.Exception?.Name, exception.Exception?.Message);
            return Task.CompletedTask;
        }
    }
}
