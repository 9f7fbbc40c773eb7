using System.Globalization;

namespace Silver.Models.Template;

/// <summary>
/// A CSS size: a value and its unit ("px", "%", "fr", ...) or a keyword type ("auto", "min",
/// "max", "fit-content", "minmax"; the last is built by the grid template from the min and max
/// sizes).
/// </summary>
public class Sizing : BaseEditModel
{
    private decimal value;
    private string type;

    public decimal Value { get => value; set => Set(ref this.value, value); }

    public string Type { get => type; set => Set(ref type, value); }

    public bool HasActiveSize => !string.IsNullOrEmpty(Type) && (Value != 0 || IsKeyword);

    private bool IsKeyword => Type is "auto" or "min" or "max" or "fit-content" or "minmax";

    public string GetStyleValueString()
    {
        if (!HasActiveSize) return "";
        var number = Value.ToString("0.####", CultureInfo.InvariantCulture);
        return Type switch
        {
            "min" => "min-content",
            "max" => "max-content",
            "auto" or "minmax" => "auto",
            "fit-content" => Value != 0 ? $"fit-content({number}px)" : "fit-content",
            _ => number + Type
        };
    }
}
