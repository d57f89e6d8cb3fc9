/*
 * Lazily created singleton that reads a four-byte version and a platform id from a CSV config
 * once, in its constructor, and serves them along with a package name set from outside.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using System;

[System.Serializable]
public class VersionManager
{
    [System.NonSerialized]
    private static VersionManager mInstance;
    private readonly string VERSION_CONFIG ;
    private readonly int VERSION_LENGTH ;

    private byte[] mVersion;
    private uint mPlatformId;
    private string mPackageName;
    /////////////////////////////////////////////////////////////
    public VersionManager()
    {
        VERSION_CONFIG = "config/Version/Version.csv";
        VERSION_LENGTH = 4;
        mVersion = new byte[VERSION_LENGTH];
        LoadVersion();
    }

    

    public static VersionManager Instance()
    {
        if( mInstance == null )
            mInstance = new VersionManager();
        return mInstance;
    }
    
    public virtual void SetPackageName(string packageName)
    {
        mPackageName = packageName ;
    }
    
    public virtual string GetPackageName()
    {
        return mPackageName;
    }
    
    public virtual byte[] GetVersion()
    {
        return mVersion;
    }
    
    public virtual string GetVersionString()
    {
        // Joins the four bytes with no separator, so {1, 2, 10, 0} gives "12100".
        return RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(mVersion[0].ToString(), mVersion[1].ToString()), mVersion[2].ToString()), mVersion[3].ToString());
    }
    
    public virtual uint GetPlatformId()
    {
        return mPlatformId;
    }
    
    private void LoadVersion()
    {
        Csv csv = new Csv(VERSION_CONFIG);

        // If the file cannot be read, the version stays all zero and the platform id stays 0.
        if (csv.CanRead())
        {
            // Values are read in file order, four version parts and then the platform id;
            // Convert.ToByte throws OverflowException for a value outside 0 to 255.
            mVersion[0] = Convert.ToByte(csv.ReadInt());
            mVersion[1] = Convert.ToByte(csv.ReadInt());
            mVersion[2] = Convert.ToByte(csv.ReadInt());
            mVersion[3] = Convert.ToByte(csv.ReadInt());
            mPlatformId = csv.ReadUInt();
        }

        csv.Close();
        csv = null;
    }
}
