using System;
using System.Security.Cryptography;
using System.Text;

public class SysInfo
{
    // A 15-digit id of this device, the same on every run: derived from the machine's name.
    public static string GetDeviceId()
    {
        byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
        // Taking modulo 10^15 keeps 15 digits, and D15 pads them, so 42 becomes 000000000000042.
        ulong number = BitConverter.ToUInt64(hash, 0) % 1000000000000000UL;
        return number.ToString("D15");
    }
}
