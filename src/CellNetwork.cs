/*
 * At Awake, collects the Phone component of each direct child, and then looks phones up by cell
 * number.
 */
using System.Collections.Generic;
using UnityEngine;

//Base node of cell network
public class CellNetwork : MonoBehaviour
{
    private List<Phone> availablePhones;

    private void Awake()
    {
        //Scan children, request phone components;
        availablePhones = ScanChildrenForPhones();
    }

    List<Phone> ScanChildrenForPhones()
    {
        List<Phone> _availablePhones = new List<Phone>();

        int childCount = transform.childCount;
        for(int i = 0; i < childCount; i++)
        {
            _availablePhones.Add(transform.GetChild(i).GetComponent<Phone>());
        }

        return _availablePhones;
    }

    public Phone GetPhone(string phoneNumber)
    {
        Phone _phone = null;
        // The whole list is scanned without stopping early, so with duplicate numbers the last
        // matching phone is returned; with no match the result stays null.
        availablePhones.ForEach(_phoneRef =>
        {
            if(_phoneRef.CellNo == phoneNumber)
            {
                _phone = _phoneRef;
            }
        });

        return _phone;
    }
}
