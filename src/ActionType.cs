/// <summary>
/// The three kinds of action, one menu slot for each.
/// </summary>
public enum ActionType
{
    Attack,
    Magic,
    Item
}
