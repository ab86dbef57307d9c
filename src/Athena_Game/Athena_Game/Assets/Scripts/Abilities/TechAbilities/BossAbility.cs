/// <summary>
/// Has no members; AttackAbility.CountKill checks for it to record a boss kill.
/// </summary>
public class BossAbility : Ability
{
}
