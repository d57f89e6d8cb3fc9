// 消息加密密钥：同一 id 在客户端和服务器得到同一组密钥
public class IEMKeysManager
{
    private const int KEY_LEN = 16;

    private static IEMKeysManager mInstance = null;
    public static IEMKeysManager Instance()
    {
        if (mInstance == null) mInstance = new IEMKeysManager();
        return mInstance;
    }

    public byte[] GetKeys(int id)
    {
        byte[] keys = new byte[KEY_LEN];
        // A negative id is reinterpreted as a large unsigned seed rather than rejected.
        uint seed = (uint)id;
        for (int i = 0; i < KEY_LEN; i++)
        {
            // Each key byte is bits 16 to 23 of the next state of a linear congruential sequence
            // seeded by the id. Because uint overflow wraps, the same id always yields the same 16
            // bytes.
            seed = seed * 1103515245 + 12345;
            keys[i] = (byte)(seed >> 16);
        }
        return keys;
    }
}
