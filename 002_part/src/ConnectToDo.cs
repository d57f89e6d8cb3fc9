/// <summary>
/// Holds two parameterless callbacks; CheatManager sets only mToDo, to a send step.
/// </summary>
public class ConnectToDo
{
    public ConnectToDo.Callback mToDo;
    public ConnectToDo.Callback mFailToDo;
    public delegate void Callback();
}
