/*
 * Carries smart card stock figures, two chart series and an error message for a dashboard.
 */
namespace EZIDWeb.Shared.Models
{
    public class SCDashboardModel
    {
        public int AvailableSCs { get; set; }
        public int UsedSCs { get; set; }
        public double AvgSCsReqPerDay { get; set; }
        public int DaysOfStock { get; set; }
        public string ErrorMessage { get; set; }
        public DashboardGraphModel PUKRecoveries { get; set; } = new();
        public DashboardGraphModel SCsRequested { get; set; } = new();
    }

    public class DashboardGraphModel
    {
        public string SeriesName { get; set; }
        /// <summary>
        /// Starts as an empty array, as does XAxis, so a model with no data still has non-null
        /// series.
        /// </summary>
        public double[] GraphData { get; set; } = [];
        public string[] XAxis { get; set; } = [];
    }
}
