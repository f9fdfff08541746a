/*
 * Renders a dashboard panel from one SCDashboardModel parameter: four summary cards, each with a
 * localized caption and a value, followed by line charts. When parameters arrive, OnParametersSet
 * rebuilds the shared chart options. If a model is present, it also turns the model's two
 * graph-data sets into the single-series lists that the charts bind to. BuildRenderTree reads the
 * same model: with no model, or with a non-blank ErrorMessage, it writes one red heading and
 * stops; otherwise it lays out a MudGrid. The chart layout depends on whether the PUKRecoveries
 * axis has labels: two half-width charts side by side, or only the requests chart at full width.
 */
using EZIDWeb.Shared.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using MudBlazor;
using MudBlazor.Charts;
using System.Collections.Generic;
using EZIDSharedComponents.ResourceFiles;

namespace EZIDSharedComponents.Components
{
    /// <summary>
    /// Builds its markup in code through BuildRenderTree rather than a template, so every element
    /// and parameter comes from an explicit builder call; the fields below hold state computed in
    /// OnParametersSet and read during rendering.
    /// </summary>
    public class YKDashboardComponent: ComponentBase
    {
        /// <summary>
        /// Resolves captions and error messages; each string passed in is a resource key, and when
        /// a key has no entry the standard localizer returns the key text itself, so untranslated
        /// captions still show as written.
        /// </summary>
        [Inject] private IStringLocalizer<Resource> _localizer { get; set; }
        /// <summary>
        /// Source of every number, label and series shown. Null is a supported state and produces
        /// an error heading instead of content. When it is non-null, its PUKRecoveries and
        /// SCsRequested parts must be set too, since CreateChartSeries and BuildRenderTree read
        /// them directly.
        /// </summary>
        [Parameter] public SCDashboardModel DashboardInfo { get; set; }

        /// <summary>
        /// Runs before each render that follows a parameter change, so the option and series fields
        /// are current whenever BuildRenderTree reads them.
        /// </summary>
        protected override void OnParametersSet()
        {
            // Options are recreated unconditionally, so _statuschartOptions is already non-null at
            // the first render even when the model is null.
            CreateChartSettings();

            // Series are rebuilt only for a real model; with a null model the lists keep their
            // previous contents, which does no harm because BuildRenderTree returns before any
            // chart is drawn.
            if (DashboardInfo != null)
                CreateChartSeries();
        }

        /// <summary>
        /// Wraps each graph-data set in a new list holding exactly one ChartSeries, taking
        /// SeriesName as the legend name and GraphData as the points. Fresh lists are assigned on
        /// every call, so MudChart receives a new reference after each parameter update.
        /// </summary>
        private void CreateChartSeries()
        {
            _pukSeries = new()
                     {
                         new()
                         {
                             // The chart pairs each value in Data with the X-axis label at the
                             // same index, and those labels come from the same PUKRecoveries
                             // object in BuildRenderTree.
                             Name = DashboardInfo.PUKRecoveries.SeriesName,
                             Data = DashboardInfo.PUKRecoveries.GraphData
                         },
                     };

            // Same one-series shape for requests; this list feeds the requests chart in both
            // layout branches.
            _scRequestedSeries = new()
                     {
                         new()
                         {
                             Name = DashboardInfo.SCsRequested.SeriesName,
                             Data = DashboardInfo.SCsRequested.GraphData
                         },
                     };
        }

        /// <summary>
        /// Shared by every chart the component draws; it is rebuilt on each parameter set rather
        /// than once in a field initializer.
        /// </summary>
        private ChartOptions _statuschartOptions;

        /// <summary>
        /// Only the palette is set; all other ChartOptions properties keep their MudBlazor
        /// defaults.
        /// </summary>
        private void CreateChartSettings()
        {

            // Palette entries are handed to series in order, so with one series per chart the
            // first entry sets the line colour. The first four carry the status meanings noted
            // beside them, and the rest serve charts with more series.
            _statuschartOptions = new ChartOptions()
            {
                ChartPalette = new string[] {
                    Colors.Green.Default,   // Status Success
                    Colors.Amber.Default,   // Status pending
                    Colors.Orange.Default,  // Status Warning
                    Colors.Red.Default,    // Status error
                    Colors.Blue.Default,
                    Colors.DeepPurple.Accent3,
                    Colors.Green.Accent3,
                    Colors.LightBlue.Accent3,
                    Colors.Teal.Lighten1,
                    Colors.Amber.Lighten1,
                    Colors.Orange.Lighten1,
                    Colors.Red.Lighten1,
                    Colors.DeepPurple.Lighten1,
                    Colors.Green.Lighten1,
                    Colors.LightBlue.Lighten1,
                    Colors.Amber.Darken2,
                    Colors.Orange.Darken2,
                    Colors.Red.Darken2,
                    Colors.DeepPurple.Darken2,
                    Colors.Gray.Darken2
                }
            };
        }

        /// <summary>
        /// Both lists start empty so the fields are never null, even before a model has arrived.
        /// </summary>
        private List<ChartSeries> _pukSeries = new();
        private List<ChartSeries> _scRequestedSeries = new();

        /// <summary>
        /// Three outcomes are checked in order: missing model, model carrying an error message, and
        /// full content. The integer in each builder call is a sequence number fixed to that call
        /// site. Blazor compares these numbers between renders to match frames, so each must stay a
        /// constant literal, unique within this method and increasing in source order; reused or
        /// computed numbers would break diffing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            //error checking
            if (DashboardInfo == null)
            {
                // The message is a level-4 heading, shown in red through an inline firebrick
                // colour.
                __builder.OpenElement(0, "h4");
                __builder.AddAttribute(1, "style", "color: firebrick");
                // Even this fixed caption goes through the localizer, so it can be translated like
                // the rest.
                __builder.AddContent(2, _localizer["Error displaying dashboard, please select a different time range"]);
                __builder.CloseElement();

                // Returning here skips everything below, all of which reads DashboardInfo members.
                return;
            }

            // Whitespace-only messages count as no error, so a model whose ErrorMessage is "  "
            // renders normally.
            if (!string.IsNullOrWhiteSpace(DashboardInfo.ErrorMessage))
            {
                // Numbers 3 to 5 differ from the 0 to 2 of the branch above even though the markup
                // matches, because each call site needs its own sequence number.
                __builder.OpenElement(3, "h4");
                __builder.AddAttribute(4, "style", "color: firebrick");
                // The error text is itself the lookup key: a message with a resource entry is
                // translated, and any other message is shown as given.
                __builder.AddContent(5, _localizer[DashboardInfo.ErrorMessage]);
                __builder.CloseElement();

                return;
            }

            //real content
            __builder.OpenComponent<MudGrid>(6);
            // Grid children are passed as a RenderFragment delegate. The lambda captures this
            // instance, so DashboardInfo and the fields are read when MudGrid renders its content,
            // not when this method runs.
            __builder.AddAttribute(7, "ChildContent", (RenderFragment)((__builder2) =>
            {
                // First of four summary cards with identical structure: a MudItem cell holding a
                // MudPaper flex row, an icon, then a small grey caption above a larger value. On
                // MudGrid's 12-column layout, xs 12, sm 6 and md 3 give one card per row on
                // extra-small screens and two per row from small. From medium up all four fit in
                // one row, since 4 × 3 = 12.
                __builder2.OpenComponent<MudItem>(8);
                __builder2.AddComponentParameter(9, "xs", 12);
                __builder2.AddComponentParameter(10, "sm", 6);
                __builder2.AddComponentParameter(11, "md", 3);
                // Each component receives its content as its own nested fragment with its own
                // builder parameter, which is why the nesting runs five builders deep.
                __builder2.AddAttribute(12, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudPaper>(13);
                    // The flex row places the icon beside the caption block; pt-6 and pb-4 pad top
                    // and bottom.
                    __builder3.AddComponentParameter(14, "Class", "d-flex flex-row pt-6 pb-4");
                    // White background, and a 100px minimum height that every card reaches even
                    // when its value is short.
                    __builder3.AddComponentParameter(15, "Style", "min-height:100px;background-color: #fff;");
                    __builder3.AddAttribute(16, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<MudIcon>(17);
                        // The icon is passed as inline SVG element markup rather than a named icon
                        // constant; the Style below draws it 54px square, and mx-4 spaces it from
                        // the card edge and the text.
                        __builder4.AddComponentParameter(18, "Icon", "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M22,21V7L12,3L2,7v14h5v-9h10v9H22z M11,19H9v2h2V19z M13,16h-2v2h2V16z M15,19h-2v2h2V19z\"/></g>");
                        __builder4.AddComponentParameter(19, "Color", Color.Primary);
                        __builder4.AddComponentParameter(20, "Class", "mx-4");
                        __builder4.AddComponentParameter(21, "Style", "width:54px; height:54px;");
                        __builder4.CloseComponent();
                        // Whitespace-only text between siblings takes its own sequence number;
                        // inside a flex container it produces no visible gap.
                        __builder4.AddMarkupContent(22, "\n                ");
                        __builder4.OpenElement(23, "div");
                        __builder4.OpenComponent<MudText>(24);
                        __builder4.AddComponentParameter(25, "Typo", Typo.subtitle1);
                        // mb-n1 sets a negative bottom margin, pulling the value up toward the
                        // caption.
                        __builder4.AddComponentParameter(26, "Class", "mud-text-secondary mb-n1");
                        __builder4.AddAttribute(27, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(28, _localizer["SmartCards in Inventory"]);
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(29, "\n                    ");
                        __builder4.OpenComponent<MudText>(30);
                        __builder4.AddComponentParameter(31, "Typo", Typo.h5);
                        __builder4.AddAttribute(32, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            // AddContent writes the value's string form as encoded text, and a
                            // null value renders as empty text, so the card shows only its
                            // caption.
                            __builder5.AddContent(33, DashboardInfo.AvailableSCs);
                        }
                        ));
                        __builder4.CloseComponent();
                        // Closes the div that groups caption and value, so the two stack
                        // vertically beside the icon.
                        __builder4.CloseElement();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(34, "\n        ");
                // Second card with the same layout; only the sequence numbers, icon, caption and
                // the UsedSCs value differ.
                __builder2.OpenComponent<MudItem>(35);
                __builder2.AddComponentParameter(36, "xs", 12);
                __builder2.AddComponentParameter(37, "sm", 6);
                __builder2.AddComponentParameter(38, "md", 3);
                __builder2.AddAttribute(39, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudPaper>(40);
                    __builder3.AddComponentParameter(41, "Class", "d-flex flex-row pt-6 pb-4");
                    __builder3.AddComponentParameter(42, "Style", "min-height:100px;background-color: #fff;");
                    __builder3.AddAttribute(43, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<MudIcon>(44);
                        __builder4.AddComponentParameter(45, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M14 2H4c-1.11 0-2 .9-2 2v10h2V4h10V2zm4 4H8c-1.11 0-2 .9-2 2v10h2V8h10V6zm2 4h-8c-1.11 0-2 .9-2 2v8c0 1.1.89 2 2 2h8c1.1 0 2-.9 2-2v-8c0-1.1-.9-2-2-2z\"/>");
                        __builder4.AddComponentParameter(46, "Color", Color.Primary);
                        __builder4.AddComponentParameter(47, "Class", "mx-4");
                        __builder4.AddComponentParameter(48, "Style", "width:54px; height:54px;");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(49, "\n                ");
                        __builder4.OpenElement(50, "div");
                        __builder4.OpenComponent<MudText>(51);
                        __builder4.AddComponentParameter(52, "Typo", Typo.subtitle1);
                        __builder4.AddComponentParameter(53, "Class", "mud-text-secondary mb-n1");
                        __builder4.AddAttribute(54, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(55, _localizer["Active SmartCards"]);
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(56, "\n                    ");
                        __builder4.OpenComponent<MudText>(57);
                        __builder4.AddComponentParameter(58, "Typo", Typo.h5);
                        __builder4.AddAttribute(59, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(60, DashboardInfo.UsedSCs);
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(61, "\n        ");
                // Third card. AvgSCsReqPerDay is shown exactly as its string form, because no
                // format string is applied here; any rounding must already be done in the model.
                __builder2.OpenComponent<MudItem>(62);
                __builder2.AddComponentParameter(63, "xs", 12);
                __builder2.AddComponentParameter(64, "sm", 6);
                __builder2.AddComponentParameter(65, "md", 3);
                __builder2.AddAttribute(66, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudPaper>(67);
                    __builder3.AddComponentParameter(68, "Class", "d-flex flex-row pt-6 pb-4");
                    __builder3.AddComponentParameter(69, "Style", "min-height:100px;background-color: #fff;");
                    __builder3.AddAttribute(70, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<MudIcon>(71);
                        __builder4.AddComponentParameter(72, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10h5v-2h-5c-4.34 0-8-3.66-8-8s3.66-8 8-8 8 3.66 8 8v1.43c0 .79-.71 1.57-1.5 1.57s-1.5-.78-1.5-1.57V12c0-2.76-2.24-5-5-5s-5 2.24-5 5 2.24 5 5 5c1.38 0 2.64-.56 3.54-1.47.65.89 1.77 1.47 2.96 1.47 1.97 0 3.5-1.6 3.5-3.57V12c0-5.52-4.48-10-10-10zm0 13c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3z\"/>");
                        __builder4.AddComponentParameter(73, "Color", Color.Primary);
                        __builder4.AddComponentParameter(74, "Class", "mx-4");
                        __builder4.AddComponentParameter(75, "Style", "width:54px; height:54px;");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(76, "\n                ");
                        __builder4.OpenElement(77, "div");
                        __builder4.OpenComponent<MudText>(78);
                        __builder4.AddComponentParameter(79, "Typo", Typo.subtitle1);
                        __builder4.AddComponentParameter(80, "Class", "mud-text-secondary mb-n1");
                        __builder4.AddAttribute(81, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(82, _localizer["Average # of SmartCards per Day"]);
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(83, "\n                    ");
                        __builder4.OpenComponent<MudText>(84);
                        __builder4.AddComponentParameter(85, "Typo", Typo.h5);
                        __builder4.AddAttribute(86, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(87, DashboardInfo.AvgSCsReqPerDay);
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(88, "\n        ");
                // Fourth card, showing DaysOfStock; it completes the 12-column row of summary
                // cards on medium screens.
                __builder2.OpenComponent<MudItem>(89);
                __builder2.AddComponentParameter(90, "xs", 12);
                __builder2.AddComponentParameter(91, "sm", 6);
                __builder2.AddComponentParameter(92, "md", 3);
                __builder2.AddAttribute(93, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudPaper>(94);
                    __builder3.AddComponentParameter(95, "Class", "d-flex flex-row pt-6 pb-4");
                    __builder3.AddComponentParameter(96, "Style", "min-height:100px;background-color: #fff;");
                    __builder3.AddAttribute(97, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.OpenComponent<MudIcon>(98);
                        __builder4.AddComponentParameter(99, "Icon", "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M19,4h-1V2h-2v2H8V2H6v2H5C3.89,4,3.01,4.9,3.01,6L3,20c0,1.1,0.89,2,2,2h14c1.1,0,2-0.9,2-2V6C21,4.9,20.1,4,19,4z M19,20 H5V10h14V20z M9,14H7v-2h2V14z M13,14h-2v-2h2V14z M17,14h-2v-2h2V14z M9,18H7v-2h2V18z M13,18h-2v-2h2V18z M17,18h-2v-2h2V18z\"/></g>");
                        __builder4.AddComponentParameter(100, "Color", Color.Primary);
                        __builder4.AddComponentParameter(101, "Class", "mx-4");
                        __builder4.AddComponentParameter(102, "Style", "width:54px; height:54px;");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(103, "\n                ");
                        __builder4.OpenElement(104, "div");
                        __builder4.OpenComponent<MudText>(105);
                        __builder4.AddComponentParameter(106, "Typo", Typo.subtitle1);
                        __builder4.AddComponentParameter(107, "Class", "mud-text-secondary mb-n1");
                        __builder4.AddAttribute(108, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(109, _localizer["Available Days of Stock"]);
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(110, "\n                    ");
                        __builder4.OpenComponent<MudText>(111);
                        __builder4.AddComponentParameter(112, "Typo", Typo.h5);
                        __builder4.AddAttribute(113, "ChildContent", (RenderFragment)((__builder5) =>
                        {
                            __builder5.AddContent(114, DashboardInfo.DaysOfStock);
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.CloseElement();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();

                // Only PUKRecoveries' labels decide the layout. With labels, both charts share a
                // row at half width from small screens up; with none, the unblock chart is left
                // out and the requests chart spans all 12 columns. An empty SCsRequested axis
                // still gets its chart drawn.
                if (DashboardInfo.PUKRecoveries.XAxis.Length > 0)
                {
                    // No md value is set, so the sm 6 width also applies at every larger
                    // breakpoint.
                    __builder2.OpenComponent<MudItem>(115);
                    __builder2.AddComponentParameter(116, "xs", 12);
                    __builder2.AddComponentParameter(117, "sm", 6);
                    __builder2.AddAttribute(118, "ChildContent", (RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenComponent<MudPaper>(119);
                        // pa-4 pads all four sides of the chart card.
                        __builder3.AddComponentParameter(120, "Class", "pa-4");
                        __builder3.AddComponentParameter(121, "Style", "background-color: #fff;");
                        __builder3.AddAttribute(122, "ChildContent", (RenderFragment)((__builder4) =>
                        {
                            __builder4.OpenComponent<MudText>(123);
                            __builder4.AddComponentParameter(124, "Typo", Typo.subtitle1);
                            __builder4.AddComponentParameter(125, "Class", "mud-text-secondary mb-n1");
                            __builder4.AddAttribute(126, "ChildContent", (RenderFragment)((__builder5) =>
                            {
                                __builder5.AddContent(127, _localizer["User SmartCard Unblock Request"]);
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(128, "\n                    ");
                            // Line chart bound to the shared palette, the one-series _pukSeries
                            // list and the PUKRecoveries labels, so both points and labels come
                            // from one model part.
                            __builder4.OpenComponent<MudChart>(129);
                            __builder4.AddComponentParameter(130, "ChartOptions", _statuschartOptions);
                            __builder4.AddComponentParameter(131, "ChartType", ChartType.Line);
                            __builder4.AddComponentParameter(132, "ChartSeries", _pukSeries);
                            __builder4.AddComponentParameter(133, "XAxisLabels", DashboardInfo.PUKRecoveries.XAxis);
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(134, "\n            ");
                    // Second half-width cell, holding the requests chart; the else branch repeats
                    // this markup with its own sequence numbers.
                    __builder2.OpenComponent<MudItem>(135);
                    __builder2.AddComponentParameter(136, "xs", 12);
                    __builder2.AddComponentParameter(137, "sm", 6);
                    __builder2.AddAttribute(138, "ChildContent", (RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenComponent<MudPaper>(139);
                        __builder3.AddComponentParameter(140, "Class", "pa-4");
                        __builder3.AddComponentParameter(141, "Style", "background-color: #fff;");
                        __builder3.AddAttribute(142, "ChildContent", (RenderFragment)((__builder4) =>
                        {
                            __builder4.OpenComponent<MudText>(143);
                            __builder4.AddComponentParameter(144, "Typo", Typo.subtitle1);
                            __builder4.AddComponentParameter(145, "Class", "mud-text-secondary mb-n1");
                            __builder4.AddAttribute(146, "ChildContent", (RenderFragment)((__builder5) =>
                            {
                                __builder5.AddContent(147, _localizer["SmartCards Requested"]);
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(148, "\n                    ");
                            __builder4.OpenComponent<MudChart>(149);
                            __builder4.AddComponentParameter(150, "ChartOptions", _statuschartOptions);
                            __builder4.AddComponentParameter(151, "ChartType", ChartType.Line);
                            __builder4.AddComponentParameter(152, "ChartSeries", _scRequestedSeries);
                            // Labels come from SCsRequested, not PUKRecoveries, so the two charts
                            // may show different axes.
                            __builder4.AddComponentParameter(153, "XAxisLabels", DashboardInfo.SCsRequested.XAxis);
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                }
                else
                {
                    // Full-width fallback: sm 12 makes the single chart span the whole row from
                    // small screens up, taking the space the omitted chart would have used.
                    __builder2.OpenComponent<MudItem>(154);
                    __builder2.AddComponentParameter(155, "xs", 12);
                    __builder2.AddComponentParameter(156, "sm", 12);
                    __builder2.AddAttribute(157, "ChildContent", (RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenComponent<MudPaper>(158);
                        __builder3.AddComponentParameter(159, "Class", "pa-4");
                        __builder3.AddComponentParameter(160, "Style", "background-color: #fff;");
                        __builder3.AddAttribute(161, "ChildContent", (RenderFragment)((__builder4) =>
                        {
                            __builder4.OpenComponent<MudText>(162);
                            __builder4.AddComponentParameter(163, "Typo", Typo.subtitle1);
                            __builder4.AddComponentParameter(164, "Class", "mud-text-secondary mb-n1");
                            __builder4.AddAttribute(165, "ChildContent", (RenderFragment)((__builder5) =>
                            {
                                __builder5.AddContent(166, _localizer["SmartCards Requested"]);
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(167, "\n                    ");
                            // Takes the same parameters as the requests chart in the two-chart
                            // layout, so the chart looks the same in both layouts.
                            __builder4.OpenComponent<MudChart>(168);
                            __builder4.AddComponentParameter(169, "ChartOptions", _statuschartOptions);
                            __builder4.AddComponentParameter(170, "ChartType", ChartType.Line);
                            __builder4.AddComponentParameter(171, "ChartSeries", _scRequestedSeries);
                            __builder4.AddComponentParameter(172, "XAxisLabels", DashboardInfo.SCsRequested.XAxis);
                            __builder4.CloseComponent();
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                }
            }
            ));
            // Closes MudGrid. Open and close calls must pair exactly at every nesting level, or
            // the render tree is malformed.
            __builder.CloseComponent();
        }
    }
}
