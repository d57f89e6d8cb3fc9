public class PlayerActionRecorder
{
}
