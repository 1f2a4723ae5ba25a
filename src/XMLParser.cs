// Reads XML text into the XMLNode tree that XMLNode.cs walks (see its summary for the layout).
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The returned root holds one XMLNodeList per top-level tag name. In every element node each
/// child tag name maps to an XMLNodeList of those children in document order, each attribute is
/// stored under "@name", and the element's own text (text and CDATA, entities decoded) under
/// "_text". Whitespace-only text between child tags is dropped; a leaf always has a "_text", "" if
/// empty. The XML declaration, processing instructions, comments and DOCTYPE are skipped.
/// Malformed input throws a FormatException.
/// </summary>
public class XMLParser
{
    private class OpenElement
    {
        public string Name;
        public XMLNode Node;
        public StringBuilder Text = new StringBuilder();
        public bool HasChildren;
    }

    private string m_Content;
    private int m_Pos;

    public XMLParser()
    {
    }

    public XMLNode Parse(string content)
    {
        m_Content = content ?? string.Empty;
        m_Pos = 0;

        XMLNode root = new XMLNode();
        Stack<OpenElement> open = new Stack<OpenElement>();

        while (m_Pos < m_Content.Length)
        {
            if (m_Content[m_Pos] != '<')
            {
                int end = m_Content.IndexOf('<', m_Pos);
                if (end < 0)
                    end = m_Content.Length;
                // Text outside the top-level element is ignored.
                if (open.Count > 0)
                    open.Peek().Text.Append(DecodeEntities(m_Content.Substring(m_Pos, end - m_Pos)));
                m_Pos = end;
            }
            else if (StartsWith("<?"))
            {
                SkipPast("?>");
            }
            else if (StartsWith("<!--"))
            {
                SkipPast("-->");
            }
            else if (StartsWith("<![CDATA["))
            {
                int start = m_Pos + 9;
                SkipPast("]]>");
                if (open.Count > 0)
                    open.Peek().Text.Append(m_Content, start, m_Pos - 3 - start);
            }
            else if (StartsWith("<!"))
            {
                SkipDeclaration();
            }
            else if (StartsWith("</"))
            {
                m_Pos += 2;
                string name = ReadName();
                SkipWhitespace();
                Expect('>');
                if (open.Count == 0 || open.Peek().Name != name)
                    throw Error("unexpected closing tag </" + name + ">");
                Close(open.Pop());
            }
            else
            {
                m_Pos++;
                OpenElement element = new OpenElement();
                element.Name = ReadName();
                element.Node = new XMLNode();

                XMLNode parent = open.Count > 0 ? open.Peek().Node : root;
                if (open.Count > 0)
                    open.Peek().HasChildren = true;
                XMLNodeList list = parent[element.Name] as XMLNodeList;
                if (list == null)
                {
                    list = new XMLNodeList();
                    parent[element.Name] = list;
                }
                list.Push(element.Node);

                if (ReadAttributes(element.Node))
                    Close(element);
                else
                    open.Push(element);
            }
        }

        if (open.Count > 0)
            throw Error("unclosed tag <" + open.Peek().Name + ">");

        return root;
    }

    private void Close(OpenElement element)
    {
        string text = element.Text.ToString();
        if (!element.HasChildren || text.Trim().Length > 0)
            element.Node["_text"] = text;
    }

    /// <summary>
    /// Reads attributes up to the end of the start tag. Returns true for a self-closing tag.
    /// </summary>
    private bool ReadAttributes(XMLNode node)
    {
        while (true)
        {
            SkipWhitespace();
            if (m_Pos >= m_Content.Length)
                throw Error("unfinished tag");
            if (m_Content[m_Pos] == '>')
            {
                m_Pos++;
                return false;
            }
            if (StartsWith("/>"))
            {
                m_Pos += 2;
                return true;
            }

            string name = ReadName();
            SkipWhitespace();
            Expect('=');
            SkipWhitespace();
            if (m_Pos >= m_Content.Length || (m_Content[m_Pos] != '"' && m_Content[m_Pos] != '\''))
                throw Error("attribute " + name + " has no quoted value");
            char quote = m_Content[m_Pos++];
            int end = m_Content.IndexOf(quote, m_Pos);
            if (end < 0)
                throw Error("unfinished value of attribute " + name);
            node["@" + name] = DecodeEntities(m_Content.Substring(m_Pos, end - m_Pos));
            m_Pos = end + 1;
        }
    }

    private string ReadName()
    {
        int start = m_Pos;
        while (m_Pos < m_Content.Length)
        {
            char c = m_Content[m_Pos];
            if (char.IsWhiteSpace(c) || c == '>' || c == '/' || c == '=' || c == '<')
                break;
            m_Pos++;
        }
        if (m_Pos == start)
            throw Error("name expected");
        return m_Content.Substring(start, m_Pos - start);
    }

    /// <summary>
    /// Skips a &lt;!DOCTYPE ...&gt; declaration, including an internal subset in brackets.
    /// </summary>
    private void SkipDeclaration()
    {
        int depth = 0;
        for (m_Pos += 2; m_Pos < m_Content.Length; m_Pos++)
        {
            char c = m_Content[m_Pos];
            if (c == '[')
                depth++;
            else if (c == ']')
                depth--;
            else if (c == '>' && depth <= 0)
            {
                m_Pos++;
                return;
            }
        }
        throw Error("unfinished declaration");
    }

    private bool StartsWith(string s)
    {
        return string.CompareOrdinal(m_Content, m_Pos, s, 0, s.Length) == 0;
    }

    private void SkipPast(string terminator)
    {
        int end = m_Content.IndexOf(terminator, m_Pos, StringComparison.Ordinal);
        if (end < 0)
            throw Error("missing " + terminator);
        m_Pos = end + terminator.Length;
    }

    private void SkipWhitespace()
    {
        while (m_Pos < m_Content.Length && char.IsWhiteSpace(m_Content[m_Pos]))
            m_Pos++;
    }

    private void Expect(char c)
    {
        if (m_Pos >= m_Content.Length || m_Content[m_Pos] != c)
            throw Error("'" + c + "' expected");
        m_Pos++;
    }

    private FormatException Error(string message)
    {
        return new FormatException("XML: " + message + " at character " + m_Pos);
    }

    /// <summary>
    /// Decodes the five named entities and numeric ones (&amp;#65; &amp;#x41;). Anything else is kept
    /// as written.
    /// </summary>
    private static string DecodeEntities(string text)
    {
        if (text.IndexOf('&') < 0)
            return text;

        StringBuilder result = new StringBuilder(text.Length);
        int i = 0;
        while (i < text.Length)
        {
            int semi = text[i] == '&' ? text.IndexOf(';', i) : -1;
            string decoded = semi > i ? DecodeEntity(text.Substring(i + 1, semi - i - 1)) : null;
            if (decoded == null)
            {
                result.Append(text[i]);
                i++;
            }
            else
            {
                result.Append(decoded);
                i = semi + 1;
            }
        }
        return result.ToString();
    }

    private static string DecodeEntity(string entity)
    {
        switch (entity)
        {
            case "lt": return "<";
            case "gt": return ">";
            case "amp": return "&";
            case "quot": return "\"";
            case "apos": return "'";
        }

        int code = 0;
        bool parsed;
        if (entity.StartsWith("#x") || entity.StartsWith("#X"))
            parsed = int.TryParse(entity.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out code);
        else
            parsed = entity.StartsWith("#") && int.TryParse(entity.Substring(1), System.Globalization.NumberStyles.None, null, out code);

        // Surrogate halves and values past the last code point are not characters.
        if (!parsed || code < 0 || code > 0x10FFFF || (code >= 0xD800 && code <= 0xDFFF))
            return null;
        return char.ConvertFromUtf32(code);
    }
}
