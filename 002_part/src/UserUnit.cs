public class UserUnit
{
    public string mMobileNum;
    public string mCharName;
    public uint mBestScore;
}
