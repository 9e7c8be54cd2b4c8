/// <summary>
/// Base for skill actions, adding an element that subclasses may set.
/// </summary>
public abstract class Skill : Action
{
    protected Skill(ActionData data) : base(data)
    {
    }

    public ElementType element { get; protected set; }
}
