/*
 * Network with a name, an access password, and lock and hidden flags. Its access points are
 * gathered from every SubNetwork in its list.
 */
using System.Collections.Generic;
using UnityEngine;

public class OpNetwork : MonoBehaviour
{

    public string NetworkName;
    public string AccessPassword;
    public bool generatePasword;
    public int PasswordLength;

    public bool networkLocked;
    public bool networkHidden;

    public List<SubNetwork> SubNetworks;

    void Start()
    {
        if (generatePasword)
        {
            // Replaces any serialized password with a generated one of PasswordLength characters.
            AccessPassword = Singleton<PasswordGenerator>.Instance.GetPassword(PasswordLength);
        }
    }

    public bool CheckCredentials(List<string> credentials)
    {
        bool correctCredentials = false;

        // Only the first entry is checked, and it must equal the lowercased password.
        if (credentials[0] == AccessPassword.ToLower())
            correctCredentials = true;

        return correctCredentials;
    }

    public List<AccessPoint> ConnectedAccessPoints()
    {
        List<AccessPoint> accessPoints = new List<AccessPoint>();

        SubNetworks.ForEach(subNetwork =>
        {
            List<AccessPoint> _accessPoints = subNetwork.GetAccessPoints();
            _accessPoints.ForEach(_accessPoint =>
            {
                accessPoints.Add(_accessPoint);
            });
        });

        return accessPoints;
    }
}
