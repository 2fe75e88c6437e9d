/// <summary>
/// A family item view that always shows the cub CubSystem marks as current.
/// </summary>
public class CurrentCubView : FamilyItemView
{
    public override int GetCubId()
    {
        return CubSystem.CurrentCubId;
    }       
}
