public class SESmallMapBg : ScreenEffect
{
}
