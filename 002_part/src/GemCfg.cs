public class GemCfg
{
    public uint mIAPCode;
}
