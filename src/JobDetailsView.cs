using UnityEngine;
using TMPro;
/// <summary>
/// The detail panel for one job; it keeps the job so that accepting it can load its scene.
/// </summary>
public class JobDetailsView : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI JobTitle = null;
    [SerializeField]
    private TextMeshProUGUI JobDescription = null;


    //hold the details to be passed to the scene;
    private JobDetails storedDetails;

    public void PopulateDetails(JobDetails _details)
    {
        storedDetails = _details;
        JobTitle.SetText(storedDetails.JobTitle);
        JobDescription.SetText(storedDetails.JobDescription);
    }

    //set the details to be passed to the mission handler
    public void AcceptMission()
    {
        MissionSystem _system = FindObjectOfType<MissionSystem>();
        // If there is no MissionSystem in the scene, accepting does nothing.
        if(_system != null) 
        {
            // Waits half a second before loading; storedDetails is read when the call fires, not
            // when it is set up.
            LeanTween.delayedCall(0.5f, () =>
            {
                _system.LoadMission(storedDetails.SceneName);
            });
        }
    }
}
