/// <summary>
/// Script base for sub-magic whose default target type is Self rather than Enemy.
/// </summary>
public abstract class SubMagicScript : SkillScript
{
    public override TargetType targetType => TargetType.Self;
}
