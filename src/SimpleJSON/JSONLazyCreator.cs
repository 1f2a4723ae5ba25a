namespace SimpleJSON
{
    /// <summary>
    /// Stands for a child that does not exist yet: reading it gives more lazy nodes, and the first
    /// value written through it creates an array holding that value and adds it to the parent.
    /// </summary>
    public class JSONLazyCreator : JSONNode
    {
        private JSONNode m_Node;
        private JSONArray m_Created;

        public JSONLazyCreator(JSONNode aNode)
        {
            m_Node = aNode;
        }

        public override JSONNode this[int aIndex]
        {
            get { return m_Created != null ? m_Created[aIndex] : new JSONLazyCreator(this); }
            set { Add(null, value); }
        }

        public override JSONNode this[string aKey]
        {
            get { return m_Created != null ? m_Created[aKey] : new JSONLazyCreator(this); }
            set { Add(aKey, value); }
        }

        /// <summary>
        /// The created array joins the parent once; later writes go into the same array.
        /// </summary>
        public override void Add(string aKey, JSONNode aItem)
        {
            if (m_Created == null)
            {
                m_Created = new JSONArray();
                m_Node.Add(null, m_Created);
            }
            m_Created.Add(aKey, aItem);
        }
    }
}  // end namespace SimpleJSON
