/// <summary>
/// Game sound ids; Home_Welcome is the only one, with value 0.
/// </summary>
public enum ESndGameSound
{
    Home_Welcome,
}
