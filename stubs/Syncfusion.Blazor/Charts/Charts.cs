// Stand-in for the Syncfusion Blazor library, written from this project's calls.
// Only the enums whose names the chart editors list; there are no chart components.
namespace Syncfusion.Blazor.Charts;

public enum ValueType { Double, Category, DateTime, Logarithmic }

public enum ChartSeriesType { Column, Bar, Line, Spline, Area, Scatter }

public enum ChartShape { Circle, Rectangle, Triangle, Diamond }

public enum Alignment { Near, Center, Far }

public enum LabelPosition { Auto, Outer, Top, Middle, Bottom }

public enum SelectionMode { None, Point, Series }

public enum LegendPosition { Auto, Top, Bottom, Left, Right }
