public class ActivityUnit
{
}
