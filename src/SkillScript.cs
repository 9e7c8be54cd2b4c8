/// <summary>
/// Empty script base shared by attack, magic and sub-magic scripts.
/// </summary>
public abstract class SkillScript : ActionScript
{
}
