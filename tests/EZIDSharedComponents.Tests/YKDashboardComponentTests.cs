/*
 * Renders the smart-card dashboard from an SCDashboardModel and checks what it shows in three
 * cases: full data shows four figures and two charts, and a null model or an ErrorMessage shows a
 * message in an h4 instead. When the PUK series is empty, only the requests chart remains.
 */
using Bunit;
using EZIDSharedComponents.Components;
using EZIDWeb.Shared.Models;
using MudBlazor;

namespace EZIDSharedComponents.Tests;

public class YKDashboardComponentTests : ComponentTestContext
{
    /// <summary>
    /// Four figures plus two chart series that share the Mon/Tue axis; each test builds a new copy
    /// and changes it as needed.
    /// </summary>
    private static SCDashboardModel Dashboard() => new()
    {
        AvailableSCs = 42,
        UsedSCs = 118,
        AvgSCsReqPerDay = 3.5,
        DaysOfStock = 12,
        PUKRecoveries = new() { SeriesName = "PUK recoveries", GraphData = [1, 2], XAxis = ["Mon", "Tue"] },
        SCsRequested = new() { SeriesName = "Requested", GraphData = [4, 5], XAxis = ["Mon", "Tue"] }
    };

    [Fact]
    public void ShowsTheFourFiguresAndBothCharts()
    {
        var cut = Render<YKDashboardComponent>(p => p.Add(c => c.DashboardInfo, Dashboard()));

        // The h5 order is available, used, average per day and days of stock; the double 3.5
        // renders as "3.5".
        Assert.Equal(["42", "118", "3.5", "12"], cut.FindAll("h5").Select(e => e.TextContent).ToArray());
        Assert.Contains("SmartCards in Inventory", cut.Markup);
        var charts = cut.FindComponents<MudChart>();
        Assert.Equal(["PUK recoveries", "Requested"], charts.Select(c => c.Instance.ChartSeries.Single().Name).ToArray());
        Assert.Equal(["Mon", "Tue"], charts[0].Instance.XAxisLabels);
    }

    [Fact]
    public void NullDataAndErrorMessageShowTheirMessages()
    {
        // With no DashboardInfo parameter the model is null, which produces the fixed range-error
        // text.
        var none = Render<YKDashboardComponent>();
        var failed = Dashboard();
        failed.ErrorMessage = "No data for this range";
        var error = Render<YKDashboardComponent>(p => p.Add(c => c.DashboardInfo, failed));

        Assert.Equal("Error displaying dashboard, please select a different time range", none.Find("h4").TextContent);
        Assert.Equal("No data for this range", error.Find("h4").TextContent);
        // An ErrorMessage removes both charts even though the series data is still present.
        Assert.Empty(error.FindComponents<MudChart>());
    }

    [Fact]
    public void NoPukDataShowsOnlyTheRequestsChart()
    {
        var dashboard = Dashboard();
        // An empty PUKRecoveries series drops both that chart and its "User SmartCard Unblock
        // Requests" heading.
        dashboard.PUKRecoveries = new();
        var cut = Render<YKDashboardComponent>(p => p.Add(c => c.DashboardInfo, dashboard));

        var chart = Assert.Single(cut.FindComponents<MudChart>());
        Assert.Equal("Requested", chart.Instance.ChartSeries.Single().Name);
        Assert.DoesNotContain("User SmartCard Unblock Requests", cut.Markup);
    }
}
