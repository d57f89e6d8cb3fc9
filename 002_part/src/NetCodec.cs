/*
 * Turns message objects into bytes and back by reflection. Encode and EncodeReply write a body,
 * MakeFrame wraps it in the type and length header, and Decode, DecodeReply and ReplyCode read
 * bodies. WriteObject and ReadObject walk the same field list from Fields, so sender and receiver
 * must share the class layout. WriteValue and ReadValue handle byte, bool, int, uint, float and
 * string directly and recurse into arrays and nested objects.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

/// <summary>
/// Frame and body encoding of the game server messages, shared by the client and the server.
/// A frame is the message type, the body length and the body (little-endian uints). A body is
/// the message's instance fields in declaration order; a reply body starts with its result code.
/// </summary>
public static class NetCodec
{
    /// <summary>
    /// Four bytes of message type plus four bytes of body length.
    /// </summary>
    public const int HEADER_LEN = 8;

    // 组帧
    public static byte[] MakeFrame(uint msgType, byte[] body)
    {
        // Example: type 5 with a 3-byte body gives 11 bytes, with the type at 0..3, the length 3
        // at 4..7 and the body at 8..10.
        byte[] frame = new byte[HEADER_LEN + body.Length];
        BitConverter.GetBytes(msgType).CopyTo(frame, 0);
        BitConverter.GetBytes((uint)body.Length).CopyTo(frame, 4);
        body.CopyTo(frame, HEADER_LEN);
        return frame;
    }

    // 请求消息体
    public static byte[] Encode(object msg)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(ms, Encoding.UTF8);
        WriteObject(writer, msg);
        writer.Flush();
        return ms.ToArray();
    }

    // 回复消息体：结果码 + 消息
    public static byte[] EncodeReply(uint msgCode, object msg)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(ms, Encoding.UTF8);
        // The result code comes first, so ReplyCode can read it without knowing the message class;
        // with a null msg the body is only these four bytes.
        writer.Write(msgCode);
        if (msg != null) WriteObject(writer, msg);
        writer.Flush();
        return ms.ToArray();
    }

    public static T Decode<T>(byte[] body) where T : class
    {
        // The true argument allows a non-public parameterless constructor, but T must have one.
        T msg = (T)Activator.CreateInstance(typeof(T), true);
        Decode(body, msg);
        return msg;
    }

    // 解到已有对象上
    public static void Decode(byte[] body, object msg)
    {
        BinaryReader reader = new BinaryReader(new MemoryStream(body), Encoding.UTF8);
        ReadObject(reader, msg);
    }

    public static T DecodeReply<T>(byte[] body, out uint msgCode) where T : class
    {
        BinaryReader reader = new BinaryReader(new MemoryStream(body), Encoding.UTF8);
        msgCode = reader.ReadUInt32();
        T msg = (T)Activator.CreateInstance(typeof(T), true);
        ReadObject(reader, msg);
        return msg;
    }

    public static uint ReplyCode(byte[] body)
    {
        // Reads only the first four bytes; a body shorter than that makes BitConverter throw.
        return BitConverter.ToUInt32(body, 0);
    }

    private static FieldInfo[] Fields(Type type)
    {
        FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // GetFields promises no order, so sorting by metadata token gives the writer and the
        // reader one fixed order.
        Array.Sort(fields, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
        return fields;
    }

    private static void WriteObject(BinaryWriter writer, object msg)
    {
        foreach (FieldInfo field in Fields(msg.GetType()))
            WriteValue(writer, field.FieldType, field.GetValue(msg));
    }

    private static void ReadObject(BinaryReader reader, object msg)
    {
        foreach (FieldInfo field in Fields(msg.GetType()))
            field.SetValue(msg, ReadValue(reader, field.FieldType));
    }

    private static void WriteValue(BinaryWriter writer, Type type, object value)
    {
        // Types are matched exactly, so any other non-array field type falls through to the
        // nested-object branch.
        if (type == typeof(byte)) writer.Write((byte)value);
        else if (type == typeof(bool)) writer.Write((bool)value);
        else if (type == typeof(int)) writer.Write((int)value);
        else if (type == typeof(uint)) writer.Write((uint)value);
        else if (type == typeof(float)) writer.Write((float)value);
        else if (type == typeof(string)) writer.Write(value == null ? string.Empty : (string)value);
        else if (type.IsArray)
        {
            Array array = (Array)value;
            // A null array is written as count 0 and reads back as an empty array, not null.
            int count = array == null ? 0 : array.Length;
            writer.Write(count);
            for (int i = 0; i < count; i++) WriteValue(writer, type.GetElementType(), array.GetValue(i));
        }
        else WriteObject(writer, value ?? Activator.CreateInstance(type, true));
    }

    private static object ReadValue(BinaryReader reader, Type type)
    {
        if (type == typeof(byte)) return reader.ReadByte();
        if (type == typeof(bool)) return reader.ReadBoolean();
        if (type == typeof(int)) return reader.ReadInt32();
        if (type == typeof(uint)) return reader.ReadUInt32();
        if (type == typeof(float)) return reader.ReadSingle();
        // BinaryWriter writes strings length-prefixed in UTF-8; a null string was written as empty
        // and reads back as empty.
        if (type == typeof(string)) return reader.ReadString();
        if (type.IsArray)
        {
            // The count comes from the stream; a body shorter than what it claims makes
            // BinaryReader throw EndOfStreamException.
            int count = reader.ReadInt32();
            Array array = Array.CreateInstance(type.GetElementType(), count);
            for (int i = 0; i < count; i++) array.SetValue(ReadValue(reader, type.GetElementType()), i);
            return array;
        }
        // A nested object is always created on read; a null one was written as a default
        // instance's fields, so it comes back non-null.
        object obj = Activator.CreateInstance(type, true);
        ReadObject(reader, obj);
        return obj;
    }
}
