// A config table in XML, read from the text asset Resources.Load(path) (on disk: Resources/<path>.xml).
// Cursor rules (as the loaders use them):
// - The cursor has a parent, a current node (one of the parent's child elements) and a child (one of the
//   current node's child elements). At the start the parent is the document and there is no current node.
// - FindNode(name): the next child element of the parent after the current node (the first when there is
//   none) with that name becomes the current node, and the child is cleared. Not found: nothing moves.
// - IntoNode(): the current node becomes the parent and the child (if any) the current node. False when
//   there is no current node or it has no child elements.
// - OutNode(): back up one level; the parent becomes the current node again.
// - GetAttrib*/GetData*: attribute/text of the current node. Missing or unreadable: the default ("" for text).
// - FindChildNode(name): the next child element of the current node after the child with that name becomes
//   the child (with no current node it first takes the root element). GetChild*: attribute/text of the child.
// So "FindNode(ROOT); IntoNode(); while (FindNode(ELEM)) {...}" reads every ELEM under the root, and
// "while (FindChildNode(X)) {...}" reads every X under the root of a fresh file. Chest ELEMs need a child
// element: the chest loader keeps an ELEM only when IntoNode succeeds.
using System.Globalization;
using System.Xml;
using UnityEngine;

public class ConfigXml
{
    private XmlDocument mDocument;
    private XmlNode mParent;
    private XmlElement mCurrent;
    private XmlElement mChild;

    public ConfigXml(string path)
    {
        // Resources.Load takes the path without an extension; a missing asset, or one that is not
        // text, gives null.
        TextAsset asset = Resources.Load(path) as TextAsset;
        if (asset == null)
        {
            Debug.LogWarning("ConfigXml: missing " + path);
            return;
        }
        try
        {
            mDocument = new XmlDocument();
            mDocument.LoadXml(asset.text);
            // Set only after a successful parse. A missing or broken file leaves mParent null, so
            // every find then returns false.
            mParent = mDocument;
        }
        catch (XmlException e)
        {
            Debug.LogError("ConfigXml: " + path + ": " + e.Message);
            // Cleared so that IsValid reports the broken file.
            mDocument = null;
        }
    }

    public bool IsValid()
    {
        return mDocument != null;
    }

    public bool FindNode(string name)
    {
        if (mParent == null) return false;
        XmlElement found = NextElement(mParent, mCurrent, name);
        if (found == null) return false;
        mCurrent = found;
        mChild = null;
        return true;
    }

    public bool IntoNode()
    {
        // Fails without moving when the current node has no child elements, so loaders stop at an
        // empty root.
        if (mCurrent == null || NextElement(mCurrent, null, null) == null) return false;
        mParent = mCurrent;
        // After a FindChildNode, the found child becomes the current node. Otherwise there is
        // none, and the next FindNode starts at the first child.
        mCurrent = mChild;
        mChild = null;
        return true;
    }

    public void OutNode()
    {
        // At the top level there is nothing to back up to, so nothing changes.
        if (mParent == null || mParent == mDocument) return;
        mChild = mCurrent;
        // The parent is an element here, because the document case returned above.
        mCurrent = (XmlElement)mParent;
        mParent = mParent.ParentNode;
    }

    public string GetData()
    {
        // Holds the text of every descendant, trimmed.
        return mCurrent == null ? string.Empty : mCurrent.InnerText.Trim();
    }

    public uint GetData_UInt(uint defaultVal)
    {
        uint value;
        // Invariant culture, so the device's locale has no effect. Negative or non-numeric text
        // gives defaultVal.
        return uint.TryParse(GetData(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultVal;
    }

    public string GetAttrib(string name)
    {
        return Attrib(mCurrent, name);
    }

    public int GetAttrib_Int(string name)
    {
        return GetAttrib_Int(name, 0);
    }

    public int GetAttrib_Int(string name, int defaultVal)
    {
        return ToInt(Attrib(mCurrent, name), defaultVal);
    }

    public uint GetAttrib_UInt(string name, uint defaultVal)
    {
        uint value;
        return uint.TryParse(Attrib(mCurrent, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultVal;
    }

    public float GetAttrib_Float(string name, float defaultVal)
    {
        float value;
        // Invariant culture: "1.5" reads as 1.5 on every device, whatever its decimal separator.
        return float.TryParse(Attrib(mCurrent, name), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultVal;
    }

    public bool FindChildNode(string name)
    {
        if (mParent == null) return false;
        if (mCurrent == null)
        {
            // With no current node, the first element under the parent, the root, becomes current.
            mCurrent = NextElement(mParent, null, null);
            if (mCurrent == null) return false;
        }
        XmlElement found = NextElement(mCurrent, mChild, name);
        if (found == null) return false;
        mChild = found;
        return true;
    }

    public string GetChildData()
    {
        return mChild == null ? string.Empty : mChild.InnerText.Trim();
    }

    public string GetChildAttrib(string name)
    {
        return Attrib(mChild, name);
    }

    public int GetChildAttrib_Int(string name)
    {
        return ToInt(Attrib(mChild, name), 0);
    }

    public void Close()
    {
        // After Close every find fails, because the parent is gone.
        mDocument = null;
        mParent = null;
        mCurrent = null;
        mChild = null;
    }

    // The next child element of parent after 'after' (from the first when null) named name (any when null).
    private static XmlElement NextElement(XmlNode parent, XmlNode after, string name)
    {
        // Only elements count; text, comment and whitespace nodes are skipped.
        XmlNode node = (after == null) ? parent.FirstChild : after.NextSibling;
        for (; node != null; node = node.NextSibling)
        {
            XmlElement element = node as XmlElement;
            if (element != null && (name == null || element.Name == name)) return element;
        }
        return null;
    }

    private static string Attrib(XmlElement element, string name)
    {
        // GetAttribute gives empty text for a missing attribute, so the numeric readers fall back
        // to their default.
        return element == null ? string.Empty : element.GetAttribute(name);
    }

    private static int ToInt(string text, int defaultVal)
    {
        int value;
        return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultVal;
    }
}
