/// <summary>
/// 自增长无符号ID生成器.
/// </summary>
public class UIntIDGenerator
{
	private uint mId;
	
    public UIntIDGenerator()
	{
	}
	
	public uint New()
	{
		// Pre-increment from the default 0, so the first call returns 1.
		return ++mId;
	}
}
