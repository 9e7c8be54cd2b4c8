/// <summary>
/// Element a task carries; each enchant sub-magic sets one non-Nomal value.
/// </summary>
public enum ElementType
{
    Nomal,
    Burn,
    Crystal,
    Flow
}
