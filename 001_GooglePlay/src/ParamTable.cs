/*
 * Stores named values of mixed types in one public Hashtable, with typed setters and getters.
 * Getters convert the stored value with System.Convert and return the default argument if the
 * conversion throws. A missing name reads as null, which Convert turns into 0, false or an empty
 * string rather than the default. AddParamTable copies entries in from another table, and SetTable
 * replaces the whole table.
 */
using System;
using System.Collections;

using CGUnity;

public class ParamTable
{
    /// <summary>
    /// Public and replaceable through SetTable; IsValid reports whether it is null, and
    /// AddParamTable is the only member that checks that.
    /// </summary>
    public Hashtable mTable = null;

    public ParamTable()
    {
        mTable = new Hashtable();
    }

    public bool IsValid()
    {
        bool bRt = false;
        if (mTable != null)
            bRt = true;
        return bRt;
    }

    public Hashtable GetTable()
    {
        return mTable;
    }

    public void Clear()
    {
        mTable.Clear();
    }

    public int GetCount()
    {
        return mTable.Count;
    }

    public bool HasParam(string name)
    {
        if (mTable.ContainsKey(name))
            return true;
        return false;
    }

    public void SetTable(Hashtable table)
    {
        // Keeps the given Hashtable itself, so later changes through either reference are seen
        // through both.
        mTable = table;
    }

    public void AddParamTable(ParamTable paramTable)
    {
        if (null == paramTable)
            return;
        if (!IsValid())
            return;
        if (!paramTable.IsValid())
            return;
        IDictionaryEnumerator iter = paramTable.GetTable().GetEnumerator();
        if (null == iter)
            return;
        while (iter.MoveNext())
        {
            DictionaryEntry pair = (DictionaryEntry)iter.Current;
            // Uses Hashtable.Add, so a key already present throws ArgumentException; entries
            // copied before that key remain.
            mTable.Add(pair.Key, pair.Value);
        }
    }

    public void SetInt(string name, int val)
    {
        // Indexer assignment adds a new name or overwrites an existing one, whatever type it held.
        mTable[name] = val;
    }

    public int GetInt(string name)
    {
        return GetInt(name, 0);
    }

    public int GetInt(string name, int defaultVal)
    {
        int val;
        try
        {
            // Example: a stored float 2.6 reads as 3, the string "12" as 12, "abc" throws and
            // yields defaultVal, and a missing name gives 0.
            val = Convert.ToInt32(mTable[name]);
        }
        catch (Exception e)
        {
            val = defaultVal;
        }
        return val;
    }

    public void SetUInt(string name, uint val)
    {
        mTable[name] = val;
    }

    public uint GetUInt(string name)
    {
        return GetUInt(name, (uint)0);
    }

    public uint GetUInt(string name, uint defaultVal)
    {
        uint val;
        try
        {
            // A negative stored value throws OverflowException, so -1 returns defaultVal.
            val = Convert.ToUInt32(mTable[name]);
        }
        catch (Exception e)
        {
            val = defaultVal;
        }
        return val;
    }

    public void SetFloat(string name, float val)
    {
        mTable[name] = val;
    }

    public float GetFloat(string name)
    {
        return GetFloat(name, (float)0);
    }

    public float GetFloat(string name, float defaultVal)
    {
        float val;
        try
        {
            // String values are parsed with the current culture's number format.
            val = Convert.ToSingle(mTable[name]);
        }
        catch (Exception e)
        {
            val = defaultVal;
        }
        return val;
    }

    public void SetString(string name, string val)
    {
        mTable[name] = val;
    }

    public string GetString(string name)
    {
        return GetString(name, string.Empty);
    }

    public string GetString(string name, string defaultVal)
    {
        string val;
        try
        {
            // defaultVal is used only when the conversion throws; a missing name yields an empty
            // string.
            val = Convert.ToString(mTable[name]);
        }
        catch (Exception e)
        {
            val = defaultVal;
        }
        return val;
    }

    public void SetBool(string name, bool val)
    {
        mTable[name] = val;
    }

    public bool GetBool(string name)
    {
        return GetBool(name, false);
    }

    public bool GetBool(string name, bool defaultVal)
    {
        bool val;
        try
        {
            // Accepts bools, numbers (non-zero is true) and the strings "True" or "False" in any
            // case; any other string gives defaultVal.
            val = Convert.ToBoolean(mTable[name]);
        }
        catch (Exception e)
        {
            val = defaultVal;
        }
        return val;
    }

    public void SetObject(string name, object val)
    {
        mTable[name] = val;
    }

    public object GetObject(string name)
    {
        // Returns null for a missing name and does no conversion.
        return mTable[name];
    }

    public T GetObject<T>(string name) where T : class
    {
        // Returns null when the name is missing or the value is not a T.
        return mTable[name] as T;
    }

    public void SetInt16(string name, short val)
    {
        mTable[name] = val;
    }

    public short GetInt16(string name)
    {
        return GetInt16(name, (short)0);
    }

    public short GetInt16(string name, short defaultVal)
    {
        short val;
        try
        {
            // An out-of-range value such as 40000 throws OverflowException and returns defaultVal.
            val = Convert.ToInt16(mTable[name]);
        }
        catch (Exception e)
        {
            val = defaultVal;
        }
        return val;
    }

    public void SetUInt16(string name, ushort val)
    {
        mTable[name] = val;
    }

    public ushort GetUInt16(string name)
    {
        return GetUInt16(name, (ushort)0);
    }

    public ushort GetUInt16(string name, ushort defaultVal)
    {
        ushort val;
        try
        {
            val = Convert.ToUInt16(mTable[name]);
        }
        catch (Exception e)
        {
            val = defaultVal;
        }
        return val;
    }

    public void SetSByte(string name, sbyte val)
    {
        mTable[name] = val;
    }

    public sbyte GetSByte(string name)
    {
        return GetSByte(name, (sbyte)0);
    }

    public sbyte GetSByte(string name, sbyte defaultVal)
    {
        sbyte val;
        try
        {
            val = Convert.ToSByte(mTable[name]);
        }
        catch (Exception e)
        {
            val = defaultVal;
        }
        return val;
    }

    public void SetByte(string name, byte val)
    {
        mTable[name] = val;
    }

    public byte GetByte(string name)
    {
        return GetByte(name, (byte)0);
    }

    public byte GetByte(string name, byte defaultVal)
    {
        byte val;
        try
        {
            // Example: 255 reads back as 255, while 256 or -1 returns defaultVal.
            val = Convert.ToByte(mTable[name]);
        }
        catch (Exception e)
        {
            val = defaultVal;
        }
        return val;
    }

    public void SetByteArray(string name, byte[] val)
    {
        mTable[name] = val;
    }

    public byte[] GetByteArray(string name)
    {
        return GetByteArray(name, null);
    }

    public byte[] GetByteArray(string name, byte[] defaultVal)
    {
        byte[] val;
        try
        {
            // A missing name, or a value that is not a byte array, gives null.
            val = mTable[name] as byte[];
        }
        catch (Exception e)
        {
            val = defaultVal;
        }
        return val;
    }

    public void SetEnum( string name, Enum val )
    {
        mTable[name] = val;
    }

    public T GetEnum<T>(string name) where T : struct 
    {
        // Unboxes with no default: a missing name throws NullReferenceException, and a value of an
        // unrelated type throws InvalidCastException.
        return (T)mTable[name];
    }
}
