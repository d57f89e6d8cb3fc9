// Stand-in for the device's Java side: the signature tool (the game only creates its class; nothing is called on it).
namespace com.FendaVex.Tools
{
    public class GetSignatureTool
    {
    }
}
