/*
 * Caches the FileBrowserApp on the same GameObject, then registers with the console.
 */
using UnityEngine;

public class FileBrowser_InputListener : InputListener {
    private FileBrowserApp m_FileBrowser;

    public override void OnEnable () {
        m_FileBrowser = GetComponent<FileBrowserApp> ();

        base.OnEnable ();
    }
}
