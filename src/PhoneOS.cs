/*
 * Opens and closes phone apps by index into availableApps, and shows a close-button group while an
 * app is open. OnEnable appends the App component of every child of AppParent, after any entries
 * set in the inspector. Child order therefore fixes the app numbers passed to SelectApp.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhoneOS : MonoBehaviour
{
    [SerializeField] private List<App> availableApps;
    [SerializeField] private Transform AppParent;
    [SerializeField] private CanvasGroupFade CloseAppGroup;
    private int currentApp;

    private void OnEnable()
    {   
        int _childcount = AppParent.childCount;
        for(int i = 0; i<_childcount; i++)
        {
            // Each enable appends the children again after the existing entries.
            availableApps.Add(AppParent.GetChild(i).GetComponent<App>());
        }
    }

    public void SelectApp(int _appNo)
    {   
        currentApp = _appNo;
        OpenApp(currentApp);
    }

    public void CloseCurrentApp()
    {
        // Closes whichever index was last selected, which is 0 before any SelectApp.
        CloseApp(currentApp);
    }
    
    private void OpenApp(int _appNo)
    {
        availableApps[_appNo].OpenApp();
        ToggleAppCloseGroup(true);
    }

    private void CloseApp(int _appNo)
    {
        availableApps[_appNo].CloseApp();
        ToggleAppCloseGroup(false);
    }

    private void ToggleAppCloseGroup(bool enabled)
    {
        // Input is switched on or off at once, while the visuals fade.
        CloseAppGroup.GetComponent<CanvasGroup>().interactable = enabled;
        CloseAppGroup.GetComponent<CanvasGroup>().blocksRaycasts = enabled;

        if(enabled)
        {
            CloseAppGroup.FadeIn();
        }
        else
        {
            CloseAppGroup.FadeOut();
        }
    }

    public void DisconnectPhone()
    {
        
    }
}
