public class UiFiniteTimeAction
{
    public virtual float GetDuration() { return default; }
    public virtual void StartWithTarget(UiControl target) { }
    public virtual void Stop() { }
    public virtual void Update(float deltaTime) { }
    public virtual UiFiniteTimeAction Reverse() { return default; }
}
