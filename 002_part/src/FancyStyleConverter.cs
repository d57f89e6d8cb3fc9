using System.Collections.Generic;
using System.Text;

/// <summary>
/// Splits tagged text for UiFancyLabel. A tag is the run of digits and commas just before a '#'
/// (with EConvertType.TextAndImage also "img" with its digits and commas, e.g. "img,1,2"); the
/// text up to the next tag is its content. The result alternates tag, content:
/// "1#text2#more" gives { "1", "text", "2", "more" }. Text before the first tag comes with an
/// empty tag; a '#' with no tag before it is plain text.
/// </summary>
public class FancyStyleConverter
{
	public static string[] ConvertToFancyText(string text, EConvertType type)
	{
		List<string> ret = new List<string>();
		// Null or empty text gives an empty array.
		if (string.IsNullOrEmpty(text))
			return ret.ToArray();

		string curTag = null;
		StringBuilder content = new StringBuilder();
		int segmentStart = 0;
		for (int k = 0; k < text.Length; k++)
		{
			if (text[k] != '#')
				continue;
			int tagStart = FindTagStart(text, segmentStart, k, type);
			// A '#' with no tag before it stays in the content.
			if (tagStart == k)
				continue;
			content.Append(text, segmentStart, tagStart - segmentStart);
			// Skips the empty leading pair, so "1#a" gives { "1", "a" }.
			if (curTag != null || content.Length > 0)
			{
				ret.Add(curTag != null ? curTag : string.Empty);
				ret.Add(content.ToString());
			}
			content.Length = 0;
			curTag = text.Substring(tagStart, k - tagStart);
			// Past the '#', which belongs to neither tag nor content.
			segmentStart = k + 1;
		}
		content.Append(text, segmentStart, text.Length - segmentStart);
		if (curTag != null || content.Length > 0)
		{
			ret.Add(curTag != null ? curTag : string.Empty);
			ret.Add(content.ToString());
		}
		return ret.ToArray();
	}

	/// <summary>
	/// Start of the tag that ends at end (the '#'); end itself when there is none.
	/// </summary>
	private static int FindTagStart(string text, int from, int end, EConvertType type)
	{
		int s = end;
		// Walks back over digits and commas, never past the current segment's start.
		while (s > from && (char.IsDigit(text[s - 1]) || text[s - 1] == ','))
			s--;
		// "img" counts only right before the '#' or a comma, as in "img#" or "img,1,2#".
		if (type == EConvertType.TextAndImage && s - 3 >= from && string.CompareOrdinal(text, s - 3, "img", 0, 3) == 0
			&& (s == end || text[s] == ','))
			s -= 3;
		return s;
	}
}
