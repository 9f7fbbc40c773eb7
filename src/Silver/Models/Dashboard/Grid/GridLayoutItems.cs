/*
 * Concrete tile kinds of a grid layout. Each one inherits grid-line bounds, title and style from
 * GridBaseLayoutItem and adds the settings of its kind. The kinds deriving from GridSourceBaseItem
 * also carry SourceMethodAction, and they name that method's return variables by ID, in Source or
 * in chart series. LayoutTypeName is a fixed label for each class, and two classes share the label
 * "Business Entity", so only the type tells those two apart.
 */
using Silver.Models.Enums;

namespace Silver.Models.Dashboard.Grid;

public class GridTextItem : GridBaseLayoutItem
{
    public override string LayoutTypeName => "Text";

    public string TextValue { get; set; }
}

/// <summary>
/// Embedded HTML with dynamic variables and components.
/// </summary>
public class GridEmbeddedItem : GridBaseLayoutItem
{
    public override string LayoutTypeName => "Embedded";

    public string Source { get; set; }
}

public class GridLinkItem : GridBaseLayoutItem
{
    public override string LayoutTypeName => "Link";

    /// <summary>
    /// IsButton chooses between a plain link and a button; ButtonStyle starts with Class
    /// "btn-primary".
    /// </summary>
    public string NavigationUrl { get; set; }

    public bool IsButton { get; set; }

    public ButtonStyle ButtonStyle { get; set; } = new();
}

/// <summary>
/// The dashboard's business entity shown through a card template.
/// </summary>
public class GridBusinessEntityItem : GridBaseLayoutItem
{
    /// <summary>
    /// GridUserDashboardBusinessEntityItem uses the same label. This tile shows the dashboard's own
    /// entity, and that one shows an entity returned by a method.
    /// </summary>
    public override string LayoutTypeName => "Business Entity";

    /// <summary>
    /// ControlId of the card template, as a string.
    /// </summary>
    public string TemplateId { get; set; }

    public bool IncludeSubControllers { get; set; }
}

/// <summary>
/// A linked list of a controller.
/// </summary>
public class GridBusinessEntityList : GridBaseLayoutItem
{
    public override string LayoutTypeName => "Business Entity List";

    public string ControllerName { get; set; }

    public string BusinessEntityListName { get; set; }
}

public class GridSubControllerItem : GridBaseLayoutItem
{
    public override string LayoutTypeName => "Sub Controller";

    /// <summary>
    /// Ids of the shown sub controllers.
    /// </summary>
    public List<string> SelectedSubControllers { get; set; } = new();

    /// <summary>
    /// Defaults to Tabs, the first value of the enum.
    /// </summary>
    public GridSubControllerViewType SubControllersViewType { get; set; }
}

/// <summary>
/// Orientation defaults to Horizontal. Add and Save start true and SaveAndCopy, SaveAndNew and
/// Delete start false, so a new tile has two of its five flags set.
/// </summary>
public class GridManageButtonsItem : GridBaseLayoutItem, IGridOriantation
{
    public override string LayoutTypeName => "Manage Buttons";

    public Orientation Orientation { get; set; }

    public bool Add { get; set; } = true;

    public bool Save { get; set; } = true;

    public bool SaveAndCopy { get; set; }

    public bool SaveAndNew { get; set; }

    public bool Delete { get; set; }
}

public class GridUserActionsItem : GridBaseLayoutItem, IGridOriantation
{
    public override string LayoutTypeName => "User Actions";

    public Orientation Orientation { get; set; }

    /// <summary>
    /// ActionIds of the shown user actions.
    /// </summary>
    public List<string> SelectedUserActions { get; set; } = new();
}

/// <summary>
/// A business entity returned by a method, shown through a card template.
/// </summary>
public class GridUserDashboardBusinessEntityItem : GridSourceBaseItem
{
    public override string LayoutTypeName => "Business Entity";

    /// <summary>
    /// ID of the return variable.
    /// </summary>
    public string Source { get; set; }

    /// <summary>
    /// This property is spelled TemplateID, while GridBusinessEntityItem uses TemplateId, so code
    /// that handles both tiles must use each name.
    /// </summary>
    public string TemplateID { get; set; }
}

public class GridChartItem : GridSourceBaseItem
{
    public override string LayoutTypeName => "Chart";

    /// <summary>
    /// ID of the return variable.
    /// </summary>
    public string Source { get; set; }

    /// <summary>
    /// These hold plain strings, unlike the ChartSerie objects of GridAdvanceChartItem.
    /// </summary>
    public List<string> ChartCategories { get; set; } = new();

    public List<string> ChartSeries { get; set; } = new();
}

public class GridAccumulationChartItem : GridSourceBaseItem
{
    public override string LayoutTypeName => "Accumulation Chart";

    /// <summary>
    /// ID of the return variable.
    /// </summary>
    public string Source { get; set; }

    public string TitleColumn { get; set; }

    public string ValueColumn { get; set; }

    public string LabelColumn { get; set; }

    public string Format { get; set; }

    /// <summary>
    /// ChartType defaults to Pie and LabelPosition to Inside, the first values of their enums.
    /// </summary>
    public AccumulationChartTypes ChartType { get; set; }

    public AccumulationLabelPosition LabelPosition { get; set; }

    /// <summary>
    /// GapRatio, InnerRadius and StartAngle start at 0, and EndAngle starts at 360, so a new chart
    /// spans 0 to 360 degrees.
    /// </summary>
    public double GapRatio { get; set; }

    public int InnerRadius { get; set; }

    public int StartAngle { get; set; }

    public int EndAngle { get; set; } = 360;

    public bool EnableBorderOnMouseMove { get; set; }

    public bool EnableAnimation { get; set; }

    public bool EnableRotation { get; set; }

    public bool ShowLabel { get; set; }

    public bool TextWrap { get; set; }

    public bool ShowLegends { get; set; }
}

public class GridAdvanceChartItem : GridSourceBaseItem
{
    public override string LayoutTypeName => "Advance Chart";

    public string ChartTitle { get; set; }

    public string Background { get; set; }

    public string BackgroundImg { get; set; }

    public string CustomCss { get; set; }

    public string SelectionMode { get; set; }

    public bool AllowMultiSelect { get; set; }

    public bool EnableAnimation { get; set; }

    public bool ShowLegend { get; set; }

    /// <summary>
    /// None of the nested objects or arrays of this tile get a default, so AxisX, AxisY,
    /// ChartSeries, Legend and Palletes are null on a new tile, and readers must check them.
    /// </summary>
    public ChartAxis AxisX { get; set; }

    public ChartAxis AxisY { get; set; }

    public List<ChartSerie> ChartSeries { get; set; }

    public ChartLegend Legend { get; set; }

    public string[] Palletes { get; set; }
}

/// <summary>
/// An embeddable component with a value for each of its parameters.
/// </summary>
public class GridComponentItem : GridSourceBaseItem
{
    public override string LayoutTypeName => "Component";

    /// <summary>
    /// Name of the embeddable component.
    /// </summary>
    public string ComponentName { get; set; }

    /// <summary>
    /// Holds one string value for each parameter of the component named by ComponentName, whatever
    /// that parameter's PropertyTypeName is; it starts empty.
    /// </summary>
    public IDictionary<string, string> ComponentParameters { get; set; } = new Dictionary<string, string>();
}

public class GridHeaderBarItem : GridBaseLayoutItem, IGridOriantation
{
    public override string LayoutTypeName => "Header Bar";

    public Orientation Orientation { get; set; }
}

/// <summary>
/// The tiles from here on add no settings to the base fields, so their class is the only thing that
/// sets them apart.
/// </summary>
public class GridReplyItem : GridBaseLayoutItem
{
    public override string LayoutTypeName => "Reply";
}

public class GridVisibilitySliderItem : GridBaseLayoutItem
{
    public override string LayoutTypeName => "Visibility Slider";
}

public class GridTableTypeSwitchItem : GridBaseLayoutItem
{
    public override string LayoutTypeName => "Table Type Switch";
}

public class GridBusinessEntityTitleItem : GridBaseLayoutItem
{
    public override string LayoutTypeName => "Business Entity Title";
}

public class GridBusinessControllerTitleItem : GridBaseLayoutItem
{
    public override string LayoutTypeName => "Controller Title";
}

public class GridUserActionQueueListItem : GridBaseLayoutItem
{
    public override string LayoutTypeName => "User Action Queue";
}

public class GridRequiredFieldVisibilityItem : GridBaseLayoutItem
{
    public override string LayoutTypeName => "Required Field Visibility";
}
