/// <summary>
/// Result of RpgUtils.GetCombatData: distance and angle to the target and whether both are within
/// the attacker's reach.
/// </summary>
public class CombatData
{
    public float Distance;
    public float Angle;
    public bool CanAttack;
}
