/// <summary>
/// Listener told the current number of owned cars; GarageManager calls it after each car is added.
/// </summary>
public interface IOwnCar
{
    void OnChangeCarCount(int curValue);
}
