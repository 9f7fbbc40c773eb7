// Stand-in for the Syncfusion Blazor library, written from this project's calls.
namespace Syncfusion.Blazor.Buttons;

public class ChangeEventArgs<T>
{
    public T Checked { get; set; }
}
