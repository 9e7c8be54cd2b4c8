/// <summary>
/// Empty script base marking behaviour meant for attack skills.
/// </summary>
public abstract class AttackScript : SkillScript
{
}
