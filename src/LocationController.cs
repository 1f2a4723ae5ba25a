/*
 * Gathers the network components on its direct children into two lists at Awake and answers
 * lookups against them: networks by name ignoring case, phones by asking each cell network.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocationController : MonoBehaviour
{
    //These are the hubs that can be connected to via commands
    public List< OpNetwork > Networks;
    public List< CellNetwork > CellNetworks;

    //Go through the world controller objects and fill the Network lists
    void Awake( )
    {
        LinkSystems( );
    }

    void LinkSystems( )
    {
        int count = transform.childCount;
        // Only direct children are scanned, and a child that carries an OpNetwork is not also
        // checked for a CellNetwork.
        for( int i = 0; i < count; ++i )
        {
            Transform child = transform.GetChild( i );
            OpNetwork network = child.GetComponent< OpNetwork >( );

            if( network != null )
            {
                Networks.Add( network );
                continue;
            }

            CellNetwork cellNetwork = child.GetComponent< CellNetwork >();

            if( cellNetwork != null )
            {
                CellNetworks.Add( cellNetwork );
                continue;
            }
        }
    }

    public OpNetwork FindNetwork( string requestedNetwork )
    {
        OpNetwork selectedNetwork = null;
        
        // Every network is checked, so if several share a name ignoring case, the last match in
        // list order wins; null if none matches.
        Networks.ForEach( _network =>
        {
            if( _network.NetworkName.ToUpper( ) == requestedNetwork.ToUpper( ) )
            {
                selectedNetwork = _network;
            }
        });

        return selectedNetwork;

    }

    public Phone FindCellPhone( string telephoneNo )
    {
        Phone discoveredPhone = null;

        // Each cell network is queried, and a later hit overwrites an earlier one.
        CellNetworks.ForEach( _cellNetwork => {
            Phone _phone = _cellNetwork.GetPhone( telephoneNo );

            if( _phone != null )
            {
                discoveredPhone = _phone;
            }
        });

        return discoveredPhone;
    }
}
