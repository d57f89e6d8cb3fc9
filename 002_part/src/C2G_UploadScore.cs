public class C2G_UploadScore
{
    public void SetData(string name, string mobile, uint score) { }
    public void Encode(byte[] keys) { }
}
