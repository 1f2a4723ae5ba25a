/*
 * Attribute types that keep a list of object names taken from objects in the open scenes. The list
 * is static, so every instance and subclass shares one list. InstanceNameListAttribute clears it
 * and refills it with the names of objects of its stored type.
 */
using System.Collections.Generic;
using UnityEngine;

public class NameListAttribute : PropertyAttribute
{
    protected static List<string> nameList;

    public NameListAttribute()
    {

    }
    public List<string> GetNameList()
    {
        return nameList;
    }
    public virtual void UpdateNameList()
    {
        if (nameList == null)
            nameList = new List<string>();
    }
    public virtual string GetLabel()
    {
        return null;
    }
    public virtual bool ShowInPlaymode()
    {
        return false;
    }
    /// <summary>
    /// Appends to the given list without clearing it, so a repeated call adds the same names again.
    /// </summary>
    protected static List<string> ListObjectsOfType<T>(List<string> nameList)
        where T : Component
    {
        T[] foundObjects = Object.FindObjectsOfType<T>();
        for (int i = 0; i < foundObjects.Length; i++)
            nameList.Add(foundObjects[i].name);
        return nameList;
    }
}

public class InstanceNameListAttribute : NameListAttribute
{
    private System.Type type;

    public InstanceNameListAttribute(System.Type type)
    {
        this.type = type;
    }
    public override void UpdateNameList()
    {
        base.UpdateNameList();
        nameList.Clear();
        Object[] foundObjects = Object.FindObjectsOfType(type);
        for (int i = 0; i < foundObjects.Length; i++)
            nameList.Add(foundObjects[i].name);
    }
}
