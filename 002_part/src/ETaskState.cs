/// <summary>
/// Task stages, matching EAchvState member by member with the same values.
/// </summary>
public enum ETaskState
{
    State_Lock,
    State_Unlock,
    State_Finish,
    State_Accepted,
}
