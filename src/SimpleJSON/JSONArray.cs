/*
 * Stores an ordered list of JSON nodes and renders it as compact text, indented text or binary.
 * Reads outside the list return a JSONLazyCreator bound to this array instead of failing. Writes
 * outside it append, and string keys are ignored, so writes by key always append.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace SimpleJSON
{
    public class JSONArray : JSONNode, System.Collections.IEnumerable
    {
        private List<JSONNode> m_List = new List<JSONNode>();

        public JSONArray() { }

        public override JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= m_List.Count)
                    return new JSONLazyCreator(this);
                return m_List[aIndex];
            }
            set
            {
                // Writing to index 5 of a two-element list appends at index 2, not 5.
                if (aIndex < 0 || aIndex >= m_List.Count)
                    m_List.Add(value);
                else
                    m_List[aIndex] = value;
            }
        }

        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this); }
            set { m_List.Add(value); }
        }

        public override int Count
        {
            get { return m_List.Count; }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            m_List.Add(aItem);
        }

        public override JSONNode Remove(int aIndex)
        {
            // Returns null instead of throwing for an out-of-range index.
            if (aIndex < 0 || aIndex >= m_List.Count)
                return null;
            JSONNode tmp = m_List[aIndex];
            m_List.RemoveAt(aIndex);
            return tmp;
        }

        public override JSONNode Remove(JSONNode aNode)
        {
            // Returns the given node whether or not it was in the list.
            m_List.Remove(aNode);
            return aNode;
        }

        public override IEnumerable<JSONNode> Children
        {
            get
            {
                foreach (JSONNode N in m_List)
                    yield return N;
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            foreach (JSONNode N in m_List)
                yield return N;
        }

        public override string ToString()
        {
            string result = "[ ";
            foreach (JSONNode N in m_List)
            {
                // The opening "[ " is two characters, so a longer result means an element was
                // already written and needs a separating comma.
                if (result.Length > 2)
                    result += ", ";
                result += N.ToString();
            }
            result += " ]";
            return result;
        }

        public override string ToString(string aPrefix)
        {
            string result = "[ ";
            foreach (JSONNode N in m_List)
            {
                // Each element adds a newline and prefix before its text, so the length passes 3
                // only after the first element and the comma is still skipped just for it.
                if (result.Length > 3)
                    result += ", ";
                result += "\n" + aPrefix + "   ";
                result += N.ToString(aPrefix + "   ");
            }
            result += "\n" + aPrefix + "]";
            return result;
        }

        public override string ToJSON(int prefix)
        {
            // Indent is two spaces per level plus one: prefix 0 gives 2 spaces and nested arrays
            // get 4, 6 and so on.
            string s = new string(' ', (prefix + 1) * 2);
            string result = "[ ";
            foreach (JSONNode N in m_List)
            {
                if (result.Length > 3)
                    result += ", ";
                result += "\n" + s;
                result += N.ToJSON(prefix + 1);

            }
            result += "\n" + s + "]";
            return result;
        }
        public override void Serialize(System.IO.BinaryWriter aWriter)
        {
            // Binary form is the Array tag byte, then the element count as a four-byte int, then
            // each element serialized in order.
            aWriter.Write((byte)JSONBinaryTag.Array);
            aWriter.Write(m_List.Count);
            for (int i = 0; i < m_List.Count; i++)
            {
                m_List[i].Serialize(aWriter);
            }
        }
    }
}  // end namespace SimpleJSON
