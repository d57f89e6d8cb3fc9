// Stand-in for the device's Java Google Play login class: the game loads it and calls none of its methods.
namespace com.FendaVex.IABForGooglePlay
{
    public class GooglePlayLogin
    {
    }
}
