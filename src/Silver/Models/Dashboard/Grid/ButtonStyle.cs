namespace Silver.Models.Dashboard.Grid;

/// <summary>
/// How a link shows as a button.
/// </summary>
public class ButtonStyle
{
    /// <summary>
    /// A Bootstrap button class such as "btn-primary".
    /// </summary>
    public string Class { get; set; } = "btn-primary";

    public string Text { get; set; }

    /// <summary>
    /// The icon's CSS class, such as "fas fa-link".
    /// </summary>
    public string Icon { get; set; }
}
