public interface IPurchase
{
    void onPurchaseSuccessed(int type);
    void onPurchaseFailed();
}
