/*
 * Writes a fixed sample MyObject with BinaryFormatter to GameData/DataFile.dat under
 * Application.persistentDataPath, then reads it back into a field returned by GetObject. MyObject
 * controls its own serialized form through ISerializable, storing its three members under the keys
 * i, j and k. Reading installs MyObjectBinder, so a stream that names any other type fails with
 * SerializationException. DeSerializeObject finds data only after SerializeObject has written the
 * file, in this run or an earlier one.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

[Serializable()]
public class MyObject: ISerializable
{
    public int n1;
    public int n2;
    public String str;

    public MyObject()
    {
    }

    /// <summary>
    /// BinaryFormatter calls this when reading; its keys must match the ones written in
    /// GetObjectData.
    /// </summary>
    protected MyObject(SerializationInfo info, StreamingContext context)
    {
        n1 = info.GetInt32("i");
        n2 = info.GetInt32("j");
        str = info.GetString("k");
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("i", n1);
        info.AddValue("j", n2);
        info.AddValue("k", str);
    }
}

sealed class MyObjectBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        // Compares the full type name only; the assembly name is ignored.
        if (typeName == typeof(MyObject).FullName)
        {
            return typeof(MyObject);
        }

        throw new SerializationException("Unexpected type: " + typeName);
    }
}

public class SerializeFactory
{
    static private SerializeFactory mInstance;

    /// <summary>
    /// test
    /// </summary>
    MyObject mSObj = null;

    public SerializeFactory()
    {

    }


    static public SerializeFactory Instance()
    {
        if (null == mInstance)
        {
            mInstance = new SerializeFactory();
        }

        return mInstance;
    }

    public void SerializeObject()
    {
        MyObject obj = new MyObject();
        obj.n1 = 123;
        obj.n2 = 456;
        obj.str = "789";
        FileStream fs = null;
        try
        {
            string szDir = Application.persistentDataPath + "/GameData";
            if (!Directory.Exists(szDir))
            {
                Directory.CreateDirectory(szDir);
            }
            // FileMode.Create overwrites any earlier file.
            fs = new FileStream(szDir + "/DataFile.dat", FileMode.Create);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(fs, obj);
        }
        catch (SerializationException e)
        {
            Debug.Log("Failed to serialize. Reason: " + e.Message);
            // Only SerializationException is logged; every exception still reaches the caller, and
            // the finally block closes the stream.
            throw;
        }
        finally
        {
            if (null != fs)
            {
                fs.Close();
            }
        }
    }

    public void DeSerializeObject()
    {
        // Reset first, so GetObject returns null when the file is missing or reading fails.
        mSObj = null;
        FileStream fs = null;
        try
        {
            string szFilePath = Application.persistentDataPath + "/GameData/DataFile.dat";
            if (!File.Exists(szFilePath))
            {
                // Returning here also skips the log line at the end, which reads fields of mSObj.
                return;
            }

            fs = new FileStream(szFilePath, FileMode.Open);

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new MyObjectBinder();

            mSObj = (MyObject)formatter.Deserialize(fs);
        }
        catch (SerializationException e)
        {
            Debug.Log("Failed to deserialize. Reason: " + e.Message);
            throw;
        }
        finally
        {
            if (null != fs)
            {
                fs.Close();
            }
        }

        Debug.LogWarning("Deserial obj n1= " + mSObj.n1 + "  n2= " + mSObj.n2 + "  str= " + mSObj.str);
    }

    public MyObject GetObject()
    {
        return mSObj;
    }
}
