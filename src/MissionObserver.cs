/*
 * Watches for one named file being copied or deleted and, on the first match, starts the ending 20
 * seconds later; m_EndSequenceStarted keeps later matches from starting it again. The ending locks
 * the console, closes all windows and captures the screen into the desktop image before enabling
 * the end sequence and hiding the music player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;

/* 
 * This attaches to the Timer
 * Checks and syncs with file in progress
*/

public class MissionObserver : MonoBehaviour
{
    [SerializeField] RectTransform m_RectT;
    [SerializeField] RawImage m_DesktopImage;
    int width;
    int height;

    [SerializeField] WindowManager m_WindowManager;
    [SerializeField] Console m_ConsoleRef;

    bool m_FileCopied;
    bool m_FileDeleted;

    bool m_EndSequenceStarted;

    public string m_FileToBeObserved;

    //End Sequence
    public PlayableDirector m_EndSequence;
    public GameObject m_MusicPlayer;

    public void CheckFileCopied( string _filename )
    {
        if( m_FileToBeObserved.ToUpper( ) == _filename.ToUpper( ) )
        {
            m_FileCopied = true;
            if( !m_EndSequenceStarted )
            {
                InitiateEndSequence( );
            }
        }
    }

    public void CheckFileDeleted( string _filename )
    {
        if( m_FileToBeObserved.ToUpper( ) == _filename.ToUpper( ) )
        {
            m_FileDeleted = true;
            if( !m_EndSequenceStarted )
            {
                InitiateEndSequence( );
            }
        }
    }

    void InitiateEndSequence( )
    {
        m_EndSequenceStarted = true;
        // Started by name string, so renaming EndWait means updating this string.
        StartCoroutine( "EndWait" );
    }

    IEnumerator EndWait( )
    {
        Debug.Log( "End initiated" );
        yield return new WaitForSeconds( 20.0f );

        StartEnd( );

    }

    /// <summary>
    /// ContextMenu lets StartEnd be run from the component's inspector menu, skipping the 20-second
    /// wait.
    /// </summary>
    [ ContextMenu( "Start Ending" ) ]
    void StartEnd( )
    {
        m_ConsoleRef.currentEntryMode = consoleEntryMode.disabled;
        m_ConsoleRef.WaitingForCommandToFinish = true;

        StartCoroutine( "TakeSnapshot" );
        //closes Window Manager
        float waitTimer = m_WindowManager.CloseAllWindows( true );
        Debug.Log( "Finished" );
    }

    IEnumerator TakeSnapshot( )
    {
        // Waiting for end of frame means the frame has finished rendering before ReadPixels copies
        // it.
        yield return new WaitForEndOfFrame( );

        width = Convert.ToInt32( m_RectT.rect.width );
        height = Convert.ToInt32( m_RectT.rect.height );

        Vector2 rectPosition = m_RectT.transform.position;
        float startX = rectPosition.x - width / 2;
        float startY = rectPosition.y - height / 2;

        Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
        // Reads a width by height block from the bottom-left of the screen, so a 1920x1080 rect
        // copies pixels 0 to 1919 across and 0 to 1079 up.
        tex.ReadPixels( new Rect( 0, 0, width, height ), 0, 0 );
        tex.Apply( );

        m_DesktopImage.texture = tex;

        m_EndSequence.gameObject.SetActive( true );
        m_MusicPlayer.SetActive( false );
    }
}
