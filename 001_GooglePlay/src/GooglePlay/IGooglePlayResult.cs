public interface IGooglePlayResult
{
}
