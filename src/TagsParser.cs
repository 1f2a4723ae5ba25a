/*
 * Turns custom markup into TextMeshPro tags by replacing each '[' with '<' and each ']' with '>',
 * one character at a time, so "[b]x[/b]" becomes "<b>x</b>".
 */
using System;


[System.Serializable]
public struct TagPair
{
    public char customTag;
    public char TMProTag;
    public TagPair(char custom, char tmpro)
    {
        customTag = custom;
        TMProTag = tmpro;
    }
}

public class TagsParser 
{
    public static readonly TagPair[] tags = new TagPair[] { new TagPair('[', '<'), new TagPair(']', '>') };

    public static string ParseString(string text)
    {
        // A null text throws here.
        char[] textChars = text.ToCharArray();
        for (int i = 0; i < textChars.Length; i++)
        {
            for (int t = 0; t < tags.Length; t++)
            {
                if (textChars[i] == tags[t].customTag)
                {
                    textChars[i] = tags[t].TMProTag;
                    break;
                }
            }
        }
        return new string(textChars);
    }
}
