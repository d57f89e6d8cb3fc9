public enum ETaskState
{
    State_Finish,
    State_Accepted,
}
