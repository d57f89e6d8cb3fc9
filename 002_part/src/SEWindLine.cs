public class SEWindLine : ScreenEffect
{
}
