/// <summary>
/// Bundles the running task, the turn's timeline and the UI that every action hook receives.
/// </summary>
public class ActionArgs
{
    public UI ui;

    public Task task;

    public Timeline timeline;

    public ActionArgs(Task task, Timeline timeline, UI ui)
    {
        this.task = task;
        this.timeline = timeline;
        this.ui = ui;
    }
}
