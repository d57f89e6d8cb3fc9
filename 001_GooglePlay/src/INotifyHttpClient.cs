public interface INotifyHttpClient
{
}
