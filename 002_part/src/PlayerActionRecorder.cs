/// <summary>
/// The recording of a ranked run that PlayerRankerManager keeps with the score to upload. The race
/// that would fill it has no code in the project.
/// </summary>
public class PlayerActionRecorder
{
}
