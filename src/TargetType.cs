/// <summary>
/// Whom an action affects: one enemy, every enemy, the user, or all allies.
/// </summary>
public enum TargetType
{
    Enemy,
    AllEnemies,
    Self,
    AllFriends
}
