namespace Silver.Models.Template;

/// <summary>
/// Shows a linked list of the card's controller, by name.
/// </summary>
public class LinkedListCard : BaseCard
{
    private string linkedListName;

    public string LinkedListName { get => linkedListName; set => Set(ref linkedListName, value); }

    public override string GetCardTitle() => Title("Linked list", LinkedListName);
}
