/// <summary>
/// Empty script base marking behaviour meant for magic skills.
/// </summary>
public abstract class MagicScript : SkillScript
{
}
