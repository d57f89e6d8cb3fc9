/*
 * Builds a hexadecimal string from the product of each GUID byte plus one, minus the current tick
 * count.
 */
using System;

/// <summary>
/// 随机字符串ID生成器.
/// </summary>
public class UIDRegenerator
{	
    public UIDRegenerator()
	{
	}
	
	public static string GuidTo16String()
    {
        long i = 1;
        foreach (byte b in Guid.NewGuid().ToByteArray())
            i *= ((int)b + 1);
        return string.Format("{0:x}", i - DateTime.Now.Ticks);
    }
}
