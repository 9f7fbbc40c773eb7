namespace Silver.Models.Dashboard.Grid;

public class ChartAxis
{
    /// <summary>
    /// A chart value type name: Double, Category, DateTime or Logarithmic.
    /// </summary>
    public string ValueType { get; set; }
}

public class ChartSerie
{
    public string Name { get; set; }

    /// <summary>
    /// ID of the return variable the serie reads.
    /// </summary>
    public string Source { get; set; }

    public string XValue { get; set; }

    public string YValue { get; set; }

    public string ChartType { get; set; } = "Column";

    public string LegendShape { get; set; } = "Circle";

    public bool ShowDataLabel { get; set; }

    public DataLabel Label { get; set; }
}

public class DataLabel
{
    public bool Visible { get; set; } = true;

    public string Alignment { get; set; } = "Center";

    public string ColumnLabel { get; set; }

    public string Position { get; set; }

    public string Format { get; set; }
}

public class ChartLegend
{
    public bool Visible { get; set; } = true;

    public string ColumnLabel { get; set; }

    public string Alignment { get; set; }

    public string Position { get; set; }
}
