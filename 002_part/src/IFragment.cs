/// <summary>
/// Listener told the current fragment count when it changes.
/// </summary>
public interface IFragment
{
    void OnChangeFragment(int curCnt);
}
