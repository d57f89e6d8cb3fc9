// A config table in CSV, read from the text asset Resources.Load(path) (on disk: Resources/<path>, e.g.
// config/GameMessage/GameMessage.csv). Format: one record per line, no header line, fields separated by
// commas; a field holding a comma or a quote is quoted ("a, ""b""" gives a, "b"). Blank lines are skipped.
// Cursor rules: CanRead() is true while there is a current line; each Read* takes the next field of the
// current line (past its end: 0 / ""); NextLine() moves to the next line, at its first field.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class Csv
{
    private List<List<string>> mLines = new List<List<string>>();
    private int mLine;
    private int mField;

    public Csv(string path)
    {
        TextAsset asset = Resources.Load(path) as TextAsset;
        if (asset == null)
        {
            Debug.LogWarning("Csv: missing " + path);
            return;
        }
        // Splits on \n and trims a trailing \r, so both \n and \r\n line ends read the same.
        foreach (string line in asset.text.Split('\n'))
        {
            string text = line.TrimEnd('\r');
            // Whitespace-only lines are dropped and take no place in the line order.
            if (text.Trim().Length > 0) mLines.Add(SplitFields(text));
        }
    }

    public bool CanRead()
    {
        return mLine < mLines.Count;
    }

    public int ReadInt()
    {
        int value;
        // Spaces around the number are allowed. Empty or unreadable text gives 0, the same as a
        // real 0.
        return int.TryParse(ReadString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    public uint ReadUInt()
    {
        uint value;
        return uint.TryParse(ReadString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    public string ReadString()
    {
        if (!CanRead() || mField >= mLines[mLine].Count) return string.Empty;
        // The field cursor moves only when a field was there, so reads past the end keep giving
        // "".
        return mLines[mLine][mField++];
    }

    public void NextLine()
    {
        mLine++;
        mField = 0;
    }

    public void Close()
    {
        mLines.Clear();
        mLine = 0;
        mField = 0;
    }

    private static List<string> SplitFields(string line)
    {
        List<string> fields = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            // An unclosed quote takes the rest of the line, commas included, into one field.
            if (quoted)
            {
                // Inside quotes, a doubled quote stands for one quote; a single quote ends the
                // quoted part. Quote marks themselves are never kept.
                if (c != '"')
                    field.Append(c);
                else if (i + 1 < line.Length && line[i + 1] == '"')
                    field.Append(line[++i]);
                else
                    quoted = false;
            }
            else if (c == '"')
                quoted = true;
            else if (c == ',')
            {
                fields.Add(field.ToString());
                // Setting Length to 0 empties the builder for the next field.
                field.Length = 0;
            }
            else
                field.Append(c);
        }
        // The last field is added after the loop, so "a," gives two fields, the second one empty.
        fields.Add(field.ToString());
        return fields;
    }
}
