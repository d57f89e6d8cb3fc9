public interface IGooglePlayHelper
{
}
