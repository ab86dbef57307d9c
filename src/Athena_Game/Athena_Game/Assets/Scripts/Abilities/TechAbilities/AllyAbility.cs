/// <summary>
/// Marks a bot as an ally and points its path finding at the given leader.
/// </summary>
public class AllyAbility : Ability
{
    public bool isAlly;

    public void SetAlly (Animal leader)
    {
        isAlly = true;
        GetAbility<PathFindAbility> ().target = leader.transform;
    }
}
