/*
 * Steps through an XML string tag by tag without building a tree. Each Read moves a cursor to the
 * next '<' and records the tag name and whether it closes. For opening tags, it also records the
 * trimmed text up to the following '<'.
 */
using UnityEngine;

public class TinyXmlReader
{
    private string xmlString = string.Empty;
    public string tagName = string.Empty;
    public string content = string.Empty;
    public bool isOpeningTag;
    private int idx;

    public TinyXmlReader(string newXmlString)
    {
        xmlString = newXmlString;
    }

    int IndexOf(char _c, int _i)
    {
        for (int i = _i; i < xmlString.Length; i++)
        {
            if (xmlString[i] == _c) return i;
        }

        return -1;
    }

    //FI Read the next tag
    public bool Read()
    {
        // Once idx is -1, every later Read returns false.
        if (idx > -1) idx = xmlString.IndexOf("<", idx);

        if (idx == -1) return false;

        idx++;
        
        //Find the end of the tag (special cases: '>' or ' ')
        int idx2 = IndexOf('>', idx);
        int idx3 = IndexOf(' ', idx);
        
        // The name stops at the first space or '>', whichever comes first, so '<item id="3">'
        // gives "item".
        if(idx3 == -1 || idx2 < idx3)
            idx3 = idx2;

        if (idx2 == -1) return false;
        
        tagName = xmlString.Substring(idx, (idx3 - idx));
        idx = idx2;

        if (tagName.StartsWith("/"))
        {
            isOpeningTag = false;
            tagName = tagName.Remove(0, 1);
        }
        else
        {
            isOpeningTag = true;
        }

        //Look for content if it's a opening tag
        if (isOpeningTag)
        {
            int idx3_2 = xmlString.IndexOf("<", idx);

            if (idx3_2 == -1) return false;

            content = xmlString.Substring(idx + 1, (idx3_2 - idx - 1));
            content = content.Trim();
        }

        return true;
    }

    public bool Read(string endingTag)
    {
        bool fRet = Read();

        // Lets callers loop with Read("list") until the matching "</list>" is reached.
        if (tagName == endingTag && !isOpeningTag)
            fRet = false;

        return fRet;
    }
}
