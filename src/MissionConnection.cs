using UnityEngine;

public class MissionConnection : Singleton< MissionConnection >
{
    //Communication to the Level Manager so the OS knows when to send game-info
    public LocationController LinkMission( )
    {
        // The mission scene must hold an object tagged WorldController; otherwise this returns
        // null.
        GameObject WorldController = GameObject.FindGameObjectWithTag( "WorldController" );

        if( WorldController != null )
        {
            return WorldController.GetComponent< LocationController >( );
        }

        return null;

    }
}
