/*
 * Choice sets for chart and sub-controller tiles; each defaults to its first value.
 */
namespace Silver.Models.Dashboard.Grid;

public enum AccumulationChartTypes
{
    Pie,
    Funnel
}

public enum AccumulationLabelPosition
{
    Inside,
    Outside
}

public enum GridSubControllerViewType
{
    Tabs,
    List
}

public enum GridChartSourceTypes
{
    BusinessEntity,
    Lookup
}
