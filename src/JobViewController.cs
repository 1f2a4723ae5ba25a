using UnityEngine;
using TMPro;

/// <summary>
/// Slides between the job list and the job details and locks input while the slide runs.
/// </summary>
public class JobViewController : MonoBehaviour
{
    [SerializeField]
    private GameObject JobListings = null;
    [SerializeField]
    private GameObject JobDetails = null;

    [SerializeField]
    private TextMeshProUGUI m_OperatorsOnline = null;

    [SerializeField]
    private Transform ContentParent = null;     //parent that is animated - starting position

    private CanvasGroup JobListingCanvas;
    private CanvasGroup JobDetailsCanvas;

    [SerializeField]
    private GameObject m_InvalidScreen = null;

    [SerializeField]
    private float FadeTime = 0;

    //reference to how far to offset the canvas on screen;
    private Vector3 canvasOffset;

    private JobServer m_JobServer = null;

    private void OnEnable()
    {
        // This lookup runs again here because OnEnable can run before any Awake lookup has been
        // used.
        m_JobServer = FindObjectOfType<JobServer>();

        //attempt regiser:
        m_JobServer.ToggleRegistration(true);

        // A static event: it has to be removed in OnDisable, or the handler outlives this object.
        JobServer.OnActiveOperatorAdjust += UpdateOperatorCount;
    }

    private void OnDisable()
    {
        //unregister each time:
        m_JobServer.ToggleRegistration(false);

        JobServer.OnActiveOperatorAdjust -= UpdateOperatorCount;
    }

    void Awake()
    {
        m_JobServer = FindObjectOfType<JobServer>();

        LinkCanvasGroups();
        OffsetDetailsCanvas();

        // Sets the count once at start; after that it changes only through the event.
        UpdateOperatorCount(m_JobServer.GetOperatorAmount());
    }

    private void UpdateOperatorCount(int amount)
    {
        m_OperatorsOnline.SetText($"Operators Online: {amount}");
    }

    private void LinkCanvasGroups()
    {
        JobListingCanvas = JobListings.GetComponent<CanvasGroup>();
        JobDetailsCanvas = JobDetails.GetComponent<CanvasGroup>();
        //cache the offset value from canvas width;
        canvasOffset = new Vector3(JobDetailsCanvas.GetComponent<RectTransform>().rect.width, 0);
    }

    private void OffsetDetailsCanvas()
    {
        //offset the details panel to off screen;
        JobDetailsCanvas.transform.localPosition += canvasOffset;
    }

    public void JobSelected(JobDetails _details)
    {
        //check access level
        if(_details.m_JobRank != Rank.Operator)
        {
            ShowInvalidPrivileges();
            return;
        }

        //lock both canvases while tween performs
        LockCanvases();

        PopulateJobDetails(_details);
        //apply tween to canvas here
        LeanTween.moveLocalX(ContentParent.gameObject, 
            ContentParent.transform.localPosition.x - canvasOffset.x, FadeTime).setEase(LeanTweenType.easeInOutQuad);

        //spawn a lean tween here to reset the canvases after an amount of time
        LeanTween.delayedCall(FadeTime, () =>
        {
            UnlockCanvases();
        });
    }

    private void ShowInvalidPrivileges()
    {   
        //shows the invalid screen
        m_InvalidScreen.SetActive(true);
    }

    private void PopulateJobDetails(JobDetails _details)
    {
        JobDetails.GetComponent<JobDetailsView>().PopulateDetails(_details);
    }

    public void ReturnFromDetailView()
    {
        //lock both canvases while tween performs
        LockCanvases();

        LeanTween.moveLocalX(ContentParent.gameObject, 
            ContentParent.transform.localPosition.x + canvasOffset.x, FadeTime).setEase(LeanTweenType.easeInOutQuad);
        
        LeanTween.delayedCall(FadeTime, () =>
        {
            UnlockCanvases();
        });
    }

    /// <summary>
    /// Fades alpha from 0 to 1, or from 1 to 0 when FadeOut is true, over FadeTime.
    /// </summary>
    private void FadeCanvasGroup(CanvasGroup GroupRef, bool FadeOut)
    {
        //swap to or from 0 or 1;
        float startVal = 0;
        float endVal = 1;

        if(FadeOut) 
        {
            startVal = 1;
            endVal = 0;
        }
        LeanTween.value(GroupRef.gameObject, startVal, endVal, FadeTime).setOnUpdate((float alpha) =>
        {
            GroupRef.alpha = alpha;
        });
    }

    //locks and unlocks the canvases so you cant intereact until tween is finished.
    private void LockCanvases()
    {
        ToggleCanvasLock(JobListingCanvas, false);
        ToggleCanvasLock(JobDetailsCanvas, false);
    }

    private void UnlockCanvases()
    {
        ToggleCanvasLock(JobListingCanvas, true);
        ToggleCanvasLock(JobDetailsCanvas, true);
    }

    private void ToggleCanvasLock(CanvasGroup GroupRef, bool isUnlocked)
    {
        // Only interactable changes; raycasts are still blocked, so clicks are taken but ignored.
        GroupRef.interactable = isUnlocked;
    }
}
