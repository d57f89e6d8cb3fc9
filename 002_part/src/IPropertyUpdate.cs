/// <summary>
/// Listener told a property id and its new count when that count changes.
/// </summary>
public interface IPropertyUpdate
{
    void OnChangeProperty(int propType, int count);
}
