/*
 * Builds one chart at a time inside reportRect. Each public Generate method removes the graph
 * currently shown, fades the report panel in, instantiates a graph prefab as a child of reportRect
 * and fills it. Axis charts go through the PopulateAxisGraph overloads; the single-series overload
 * wraps its data into one-element lists. Pie charts are filled directly. The current graphs are
 * kept in axis_graph and pieGraph so the next call can destroy them, and Dismiss fades the panel
 * out.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GenerateReport : MonoBehaviour, IAnimatable
{
    /// <summary>
    /// Length of the bar scale-up tween in seconds; it also sets the starting height, 0.5 / 5 = 0.1
    /// of full scale.
    /// </summary>
    const float tweenDuration = 0.5f;
    public PrefixSuffixLabel highestRatedShowLabel;
    public PrefixSuffixLabel lowestRatedShowLabel;
    public PrefixSuffixLabel expPerSeasonLabel;
    public PrefixSuffixLabel incPerSeasonLabel;
    public PrefixSuffixLabel maintenanceLabel;
    public PrefixSuffixLabel syndicationLabel;
    public PrefixSuffixLabel avgDevelopmentLabel;
    /// <summary>
    /// Indexed by series position for axis graphs and handed whole to the pie graph, so it needs at
    /// least as many entries as the largest series count passed in.
    /// </summary>
    public Color[] colorsPerSeries;
    public RectTransform reportRect;
    public CanvasGroup opacity;
    public Text chartLabel;

    public WMG_Axis_Graph barGraphPrefab;
    public WMG_Axis_Graph stackedBarGraphPrefab;
    public WMG_Axis_Graph middleBarGraphPrefab;
    public WMG_Axis_Graph lineGraphPrefab;
    public WMG_Pie_Graph pieGraphPrefab;
    /// <summary>
    /// PopulateAxisGraph configures the x axis through this field, so it must already point at the
    /// graph being populated; every caller assigns it just before that call.
    /// </summary>
    WMG_Axis_Graph axis_graph;
    WMG_Pie_Graph pieGraph;
    bool _animating;

    /// <summary>
    /// Part of IAnimatable; this component is passed to every Animate call along with opacity and
    /// reportRect.
    /// </summary>
    public bool animating
    {
        get { return _animating; }
        set { _animating = value; }
    }

    public void GenerateMiddleBarGraph(string chartName, List<string> labels, string seriesName, List<float> graphData)
    {
        DestroyGraphs();
        Animate.FadeAndScaleIn(opacity, reportRect, this, 0.25f);
        axis_graph = Instantiate(middleBarGraphPrefab);
        // Passing false to SetParent keeps the prefab's local layout rather than its world
        // position, so the graph sits inside the report panel.
        axis_graph.GetComponent<RectTransform>().SetParent(reportRect, false);
        // Stacked and middle bar charts pass animate false, so they appear at full height without
        // the scale tween.
        PopulateAxisGraph(chartName, axis_graph, labels, seriesName, graphData, false);
    }

    public void GenerateStackedBarGraph(string chartName, List<string> labels, List<string> seriesNames, List<List<float>> series)
    {
        DestroyGraphs();
        Animate.FadeAndScaleIn(opacity, reportRect, this, 0.25f);
        axis_graph = Instantiate(stackedBarGraphPrefab);
        axis_graph.GetComponent<RectTransform>().SetParent(reportRect, false);
        PopulateAxisGraph(chartName, axis_graph, labels, seriesNames, series, false);
    }

    public void GeneratePieGraph(string chartName, List<string> labels, List<float> graphData)
    {
        DestroyGraphs();
        Animate.FadeAndScaleIn(opacity, reportRect, this, 0.25f);
        print("Creating pie graph with " + labels.Count + " labels and " + graphData.Count + " values");
        pieGraph = Instantiate(pieGraphPrefab);
        // Init runs before the slice lists are set, and the label, value and colour lists are
        // matched by index.
        pieGraph.Init();
        pieGraph.GetComponent<RectTransform>().SetParent(reportRect, false);
        pieGraph.sliceLabels.SetList(labels);
        pieGraph.sliceValues.SetList(graphData);
        pieGraph.sliceColors.SetList(colorsPerSeries);
        chartLabel.text = chartName;
    }

    public void GenerateLineGraph(string chartName, List<string> labels, string seriesName, List<float> graphData)
    {
        DestroyGraphs();
        Animate.FadeAndScaleIn(opacity, reportRect, this, 0.25f);
        axis_graph = Instantiate(lineGraphPrefab);
        axis_graph.GetComponent<RectTransform>().SetParent(reportRect, false);
        PopulateAxisGraph(chartName, axis_graph, labels, seriesName, graphData);
    }

    public void GenerateLineGraph(string chartName, List<string> labels, List<string> seriesNames, List<List<float>> series)
    {
        DestroyGraphs();
        Animate.FadeAndScaleIn(opacity, reportRect, this, 0.25f);
        axis_graph = Instantiate(lineGraphPrefab);
        axis_graph.GetComponent<RectTransform>().SetParent(reportRect, false);
        PopulateAxisGraph(chartName, axis_graph, labels, seriesNames, series);
    }

    public void GenerateBarGraph(string chartName, List<string> labels, string seriesName, List<float> graphData)
    {
        DestroyGraphs();
        // This overload shows the panel by activating it rather than fading it, but
        // PopulateAxisGraph still starts a fade-in afterwards.
        reportRect.gameObject.SetActive(true);
        axis_graph = Instantiate(barGraphPrefab);
        axis_graph.GetComponent<RectTransform>().SetParent(reportRect, false);
        PopulateAxisGraph(chartName, axis_graph, labels, seriesName, graphData);
    }

    public void GenerateBarGraph(string chartName, List<string> labels, List<string> seriesNames, List<List<float>> series)
    {
        DestroyGraphs();
        Animate.FadeAndScaleIn(opacity, reportRect, this, 0.25f);
        axis_graph = Instantiate(barGraphPrefab);
        axis_graph.GetComponent<RectTransform>().SetParent(reportRect, false);
        PopulateAxisGraph(chartName, axis_graph, labels, seriesNames, series);
    }

    void PopulateAxisGraph(string chartName, WMG_Axis_Graph graphToPopulate, List<string> labels, string seriesName, List<float> graphData, bool animate = true)
    {
        List<List<float>> seriesData = new List<List<float>>();
        seriesData.Add(graphData);
        List<string> seriesNames = new List<string>();
        seriesNames.Add(seriesName);
        PopulateAxisGraph(chartName, graphToPopulate, labels, seriesNames, seriesData, animate);
    }

    void PopulateAxisGraph(string chartName, WMG_Axis_Graph graphToPopulate, List<string> labels, List<string> seriesNames, List<List<float>> series, bool animate = true)
    {
        graphToPopulate.Init();
        // The fade-in is started here as well, so every axis chart brings the panel up whichever
        // generator called.
        Animate.FadeAndScaleIn(opacity, reportRect, this, 0.25f);
        axis_graph.xAxis.LabelType = WMG_Axis.labelTypes.groups;
        for (int i = 0; i < series.Count; i++)
        {
            List<float> serie = series[i];
            WMG_Series wmg_series = graphToPopulate.addSeries();
            wmg_series.UseXDistBetweenToSpace = true;
            wmg_series.AutoUpdateXDistBetween = true;
            List<Vector2> points = new List<Vector2>();
            // X positions are 1-based, one per label. A series shorter than labels is padded with
            // 0, and values beyond labels.Count are dropped. For 3 labels and data [5, 7], the
            // points are (1,5), (2,7) and (3,0).
            for (int ii = 0; ii < labels.Count; ii++)
            {
                points.Add(new Vector2(ii + 1, ii < serie.Count ? serie[ii] : 0));
            }
            wmg_series.pointValues.SetList(points);
            // seriesNames and colorsPerSeries are read at index i, so both need at least
            // series.Count entries or this throws.
            wmg_series.seriesName = seriesNames[i];
            wmg_series.pointColor = colorsPerSeries[i];
            wmg_series.lineColor = colorsPerSeries[i];
        }
        // The labels list also supplies the x-axis group names used by the groups label type set
        // above.
        graphToPopulate.groups.SetList(labels);
        graphToPopulate.useGroups = true;
        if (animate)
        {
            print("Animating graph " + chartName);
            // There is one from scale and one to scale per series. Each bar starts at (1, 0.1, 1)
            // and grows to full size over tweenDuration with InOutQuad easing and no delay.
            List<Vector3> fromScaleList = new List<Vector3>();
            List<Vector3> toScaleList = new List<Vector3>();
            for (int i = 0; i < series.Count; i++)
            {
                fromScaleList.Add(new Vector3(1f, tweenDuration / 5f, 1f));
            }
            for (int i = 0; i < series.Count; i++)
            {
                toScaleList.Add(new Vector3(1f, 1f, 1f));
            }
            graphToPopulate.animScaleAllAtOnce(true, tweenDuration, 0f, Ease.InOutQuad, fromScaleList, toScaleList);
        }
        chartLabel.text = chartName;
    }

    void DestroyGraphs()
    {
        // Unity's bool test is false for unassigned or already destroyed objects, so stale
        // references are skipped. Destroy takes effect at the end of the frame.
        if (axis_graph) Destroy(axis_graph.gameObject);
        if (pieGraph) Destroy(pieGraph.gameObject);

    }

    public void Dismiss()
    {
        Animate.FadeAndScaleOut(opacity, reportRect, this);
    }
}
