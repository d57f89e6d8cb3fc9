// Ids of tasks that the code names; such a task's sub type in the table is its own id.
public enum ETaskID
{
    /// <summary>
    /// Equals this task's sub type in the task table.
    /// </summary>
    ETASKID_UseOrBuyTenItems = 1004,
}
