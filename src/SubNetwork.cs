/*
 * Lists the access points under this object's children. It takes the first one found in each
 * child's hierarchy and skips children that have none.
 */
using System.Collections.Generic;
using UnityEngine;

public class SubNetwork : MonoBehaviour
{
    public List<AccessPoint> GetAccessPoints()
    {
        List<AccessPoint> _connectedNodes = new List<AccessPoint>();
        int childCount = transform.childCount;

        for (int i = 0; i < childCount; i++)
        {
            AccessPoint _accessPoint = transform.GetChild(i).GetComponentInChildren<AccessPoint>();

            if(_accessPoint != null)
            {
                _connectedNodes.Add(_accessPoint);
            }
        }

        return _connectedNodes;
    }
}
