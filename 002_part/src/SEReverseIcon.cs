public class SEReverseIcon : ScreenEffect
{
}
