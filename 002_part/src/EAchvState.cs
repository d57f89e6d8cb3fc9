/// <summary>
/// Achievement stages, running from locked through finished to reward accepted.
/// </summary>
public enum EAchvState
{
    State_Lock,
    State_Unlock,
    State_Finish,
    State_Accepted,
}
