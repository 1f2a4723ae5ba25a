using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using XNode;
using UnityEngine.UI;

//This set of Monobehaviour scripts are attached to the Job Board Window
//Job Board Window user interface is handled separatly

//Communicates between the Terminal's Console class and the Level/Mission Scenes

public class MissionSystem : MonoBehaviour
{
    [SerializeField] Console ConsoleBrain;
    [SerializeField] OS OS_Ref;

    [SerializeField] Button m_JobBoardButton;


    //Load the new mission Scene via SceneManager, invoked from user
    public void LoadMission( string SceneName )
    {
        // The button is disabled so a second mission can't be started while one loads.
        m_JobBoardButton.interactable = false;
        StartCoroutine( "AsynchronousLoad", SceneName );
    }

    //Start loading the scene async
    private IEnumerator AsynchronousLoad( string scene )
    {
        ConsoleBrain.outputBeginMissionLoad( );


        // A realtime wait, so it runs regardless of timeScale.
        yield return new WaitForSecondsRealtime( 2f );

        // Additive loading keeps the terminal scene loaded beside the mission.
        AsyncOperation ao = SceneManager.LoadSceneAsync( scene, LoadSceneMode.Additive );

        while( !ao.isDone ) { yield return null; };
        //after loadscene is set to active scene

        Scene _scene = SceneManager.GetSceneAt( 1 );

        // Index 1 assumes only the terminal scene was loaded before. The active scene receives
        // newly created objects.
        SceneManager.SetActiveScene( _scene );

        // Mission linking waits a further 2 seconds after the scene becomes active.
        LeanTween.delayedCall( 2f, ( ) => 
        {
            ConsoleBrain.MissionLoaded( );
            //Link all systems together for mission
            InitiateMission( );
            

        });
    }

    /// <summary>
    /// controller is null when the scene has no WorldController-tagged object, and it is passed on
    /// as is.
    /// </summary>
    public void InitiateMission( )
    {
        //Retrieve Information from the World Controller
        LocationController controller = MissionConnection.Instance.LinkMission( );
        
        //Link Scene to Console
        ConsoleBrain.WorldData = controller;

        //Create Blueprint Graphs
        LeanTween.delayedCall( gameObject, 2f, ( ) => 
        {
            // The blueprint view is built 2 seconds after the commands are linked.
            OS_Ref.InstantiateBlueprintView( );
        });
        

        //Pass in the controllers for commands
        ConsoleBrain.LinkCommandsWithLocation( );

    }
}
