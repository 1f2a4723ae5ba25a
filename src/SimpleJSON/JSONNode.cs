using System.Collections.Generic;
using System.IO;

namespace SimpleJSON
{
    /// <summary>
    /// Base of every SimpleJSON node; a plain node is empty, and containers such as JSONArray
    /// override.
    /// </summary>
    public class JSONNode
    {
        /// <summary>
        /// A plain node has no children: reads give null and writes are ignored.
        /// </summary>
        public virtual JSONNode this[int aIndex]
        {
            get { return null; }
            set { }
        }

        public virtual JSONNode this[string aKey]
        {
            get { return null; }
            set { }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual void Add(string aKey, JSONNode aItem)
        {
        }

        public virtual JSONNode Remove(int aIndex)
        {
            return null;
        }

        public virtual JSONNode Remove(JSONNode aNode)
        {
            return aNode;
        }

        public virtual IEnumerable<JSONNode> Children
        {
            get { yield break; }
        }

        public virtual string ToString(string aPrefix)
        {
            return "";
        }

        public virtual string ToJSON(int prefix)
        {
            return "";
        }

        /// <summary>
        /// A plain node has nothing to write.
        /// </summary>
        public virtual void Serialize(BinaryWriter aWriter)
        {
        }
    }
}  // end namespace SimpleJSON
