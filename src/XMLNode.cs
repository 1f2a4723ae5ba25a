using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This is a simple class to parse XML into a C# data structure. 
///
/// Valid Syntax for XML Code:
///      Assume a is the name of your C# data variable of type XMLNode
///      
///      a["foo"] returns an Object reference to the element with name "foo"
///      this can be cast to one of the below listed - it won't by default
///      
///      One of:
///          XMLNode
///              A superclass of HashTable XMLNode can use the above syntax
///              and also XMLNode.GetNode (path)
///              and XMLNode.GetNodeList(path)
///              and XMLNode.GetValue(path)
///              where path uses a '>' as a delimeter between indexed
///              And XML tags that are repeated.  For instance:
///              a.GetNodeList("foo>1>bar>2") will return the 3rd "bar"
///              of the 2nd "foo" tag
///              NOTE:  if your path has a single String without any '>' it will only return the last tag
///          String
///              This is the _text part of a node
///              
///              Example To Get Value: string Hello = (string)((XMLNode)a["Hello"])
///          XMLNodeList
///              If there are multiple entries with a given tag name they will
///              be put into an XMLNodeList and the Hashtable will contain a
///              reference to the nodelist
///</summary>
public class XMLNode : Hashtable
{
    /// <summary>
    /// Path segments alternate between a tag name and an index into its node list, for example
    /// "resources&gt;0&gt;string".
    /// </summary>
    char separator = '>';

    public XMLNode()
    {
    }

    /// <summary>
    /// Retrieve A Node List
    /// 
    /// For example our XML structure looks like this:
    /// <Sample>
    ///  <element>
    ///   <x>0</x>
    ///   <y>1</y>
    ///  </element>
    ///  <element>
    ///   <x>2</x>
    ///   <y>3</y>
    ///  </element>
    /// </Sample>
    /// 
    /// To retrieve where "element" is the node list, you would use GetNodeList("Sample>0>element"); (i.e. "resources>0>string")
    /// 
    /// </summary>
    /// <param name="path">Path of target element</param>
    /// <returns>XMLNodeList of the children nodes</returns>
    public XMLNodeList GetNodeList(string path)
    {
        // Returns null when the path ends on a single node or value instead of a list.
        return GetObject(path) as XMLNodeList;
    }

    /// <summary>
    /// Retrieve A Node
    /// 
    /// </summary>
    /// <param name="path">Path of target element</param>
    /// <returns>XMLNode of element</returns>
    public XMLNode GetNode(string path)
    {
        return GetObject(path) as XMLNode;
    }

    /// <summary>
    /// Retrieve A String Value
    /// 
    /// </summary>
    /// <param name="path">Path of target element</param>
    /// <returns>String of element</returns>
    public string GetValue(string path)
    {
        return GetObject(path) as string;
    }

    /// <summary>
    /// Helper Method To Get an Object By Path
    /// </summary>
    /// <param name="path">Path to object</param>
    /// <returns>Object represented by path</returns>
    private object GetObject(string path)
    {
        // After a tag that holds a list, the next segment must be an integer. Anything else makes
        // Int32.Parse throw, and an index out of range throws as well.
        string[] splits = path.Split(separator);
        XMLNode current = this;
        XMLNodeList nodeList = null;
        bool isNodeListPath = false;
        object ret = null;

        for (int index = 0; index < splits.Length; index++)
        {
            if (isNodeListPath)
            {
                current = (XMLNode)nodeList[Int32.Parse(splits[index])];
                ret = current;
                isNodeListPath = false;
            }
            else
            {
                ret = current[splits[index]];
                // A list is detected as ArrayList but cast to XMLNodeList, so a plain ArrayList
                // becomes null and the next segment throws.
                if (ret is ArrayList)
                {
                    nodeList = ret as XMLNodeList;
                    isNodeListPath = true;
                }
                else
                {
                    // Any value that is not a list, including a missing key (null), ends the walk
                    // early and ignores the remaining segments.
                    return ret;
                }
            }
        }
        // When the path ends on a list tag, the whole list is returned rather than a single node.
        if (isNodeListPath)
            return nodeList;
        return current;
    }
}

/// <summary>
/// A Utility Class to Extende Array List
/// 
/// Will Be Used For Representing A List of Children XMLNodes
/// </summary>
public class XMLNodeList : ArrayList
{
    public XMLNodeList() : base()
    {
    }

    /// <summary>
    /// Pop Last XMLNode
    /// </summary>
    /// <returns>Last XMLNode</returns>
    public XMLNode Pop()
    {
        XMLNode ret = null;
        // An empty list makes the index -1, which throws.
        ret = (XMLNode)this[Count - 1];
        RemoveAt(Count - 1);
        return ret;
    }

    /// <summary>
    /// Push XMLNode to List
    /// </summary>
    /// <param name="item">Node To Push</param>
    /// <returns>New Size Of List</returns>
    public int Push(XMLNode item)
    {
        Add(item);
        return Count;
    }
}
