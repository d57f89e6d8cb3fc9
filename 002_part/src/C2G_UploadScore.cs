// 上传大赛成绩：Encode 之后名字、手机号、成绩只以密文 mData 发送，服务器用同一组密钥还原
public class C2G_UploadScore
{
    private string mName = string.Empty;
    private string mMobile = string.Empty;
    private uint mScore;
    private byte[] mData = new byte[0];

    public void SetData(string name, string mobile, uint score)
    {
        mName = name;
        mMobile = mobile;
        mScore = score;
    }

    public void Encode(byte[] keys)
    {
        // The plain fields are encoded before they are cleared below, so the cipher holds them and
        // the frame carries only mData.
        mData = Xor(NetCodec.Encode(this), keys);
        mName = string.Empty;
        mMobile = string.Empty;
        mScore = 0;
    }

    // 服务器还原
    public void Decode(byte[] keys)
    {
        // XOR with the same keys undoes the XOR from Encode, then the fields are read back into
        // this object.
        NetCodec.Decode(Xor(mData, keys), this);
    }

    public string GetName()
    {
        return mName;
    }

    public string GetMobile()
    {
        return mMobile;
    }

    public uint GetScore()
    {
        return mScore;
    }

    private static byte[] Xor(byte[] data, byte[] keys)
    {
        byte[] result = new byte[data.Length];
        // Keys repeat cyclically: five data bytes with a two-byte key use key bytes 0,1,0,1,0.
        for (int i = 0; i < data.Length; i++) result[i] = (byte)(data[i] ^ keys[i % keys.Length]);
        return result;
    }
}
