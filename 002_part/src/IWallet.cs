/// <summary>
/// Callbacks for new wallet and gem values and gold exchange results.
/// </summary>
public interface IWallet
{
    void OnChangeWallet(int curValue);
    void OnChangeGem(int curValue);
    void OnExchangeGoldSuccess(int curValue);
    void OnExchangeGoldFail();
}
