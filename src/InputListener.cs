/*
 * Base class that ties a component to the scene's Console. Enabling finds the Console and
 * registers, and disabling unregisters. Subclasses override the empty input hooks, while
 * SendCharacter and SendConfirm forward to the console.
 */
using UnityEngine;

public class InputListener : MonoBehaviour {
    private Console m_Console;

    public virtual void OnEnable () {
        m_Console = FindObjectOfType<Console> ();

        RegisterListener ();
    }

    public virtual void OnDisable () {
        UnregisterListener ();
    }

    public virtual void RegisterListener () {
        m_Console.AddListener (this);
    }

    public virtual void UnregisterListener () {
        m_Console.RemoveListener (this);
    }

    public virtual void CharacterInput (string _char) {

    }

    public virtual void RemoveCharacter () {
    }

    public virtual void SendCharacter (string _char) {
        m_Console.addCharacter (_char, false);
    }

    public virtual void SendConfirm () {
        m_Console.SendConfirm ();
    }

    public virtual void ReceiveConfirm () {

    }


}
