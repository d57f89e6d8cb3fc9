/// <summary>
/// The game's answers to questions of LogicGooglePlay.
/// </summary>
public interface IGooglePlayHelper
{
    /// <summary>
    /// True when the product is one of the game's, so a bought one is consumed and granted.
    /// </summary>
    bool CheckIsProduct(string productID);
}
