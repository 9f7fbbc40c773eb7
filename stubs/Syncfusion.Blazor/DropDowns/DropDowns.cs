// Stand-in for the Syncfusion Blazor library, written from this project's calls.
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.DropDowns;

/// <summary>Names of the item properties that give an item's text and value.</summary>
public class DropDownListFieldSettings : ComponentBase
{
    [CascadingParameter] IRegister Parent { get; set; }
    [Parameter] public string Text { get; set; }
    [Parameter] public string Value { get; set; }

    protected override void OnInitialized() => Parent.Add(this);
}

public class MultiSelectFieldSettings : DropDownListFieldSettings
{
}

public class DropDownListEvents<TValue, TItem> : ComponentBase
{
    [CascadingParameter] SfDropDownList<TValue, TItem> Parent { get; set; }
    [Parameter] public EventCallback<SelectEventArgs<TItem>> OnValueSelect { get; set; }

    protected override void OnInitialized() => Parent.Events = this;
}

public class SelectEventArgs<T>
{
    public T ItemData { get; set; }
}

public enum FilterType { Contains }
