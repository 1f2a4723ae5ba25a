using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One row on the job board; a click on it passes its job back to the view controller.
/// </summary>
public class JobInfo : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI RatingText = null;

    [SerializeField]
    private StarRanking m_StarRanking = null;   //handling for star ranking
    [SerializeField]
    private TextMeshProUGUI TimeStampText = null;
    [SerializeField]
    private TextMeshProUGUI JobTitleText = null;
    [SerializeField]
    private TextMeshProUGUI ExpiryTimeText = null;

    [SerializeField]
    private GameObject m_TransferText = null;   //only shows text

    public JobViewController JobViewController;

    //hold the click to send back
    private JobDetails storedDetails;

    public Color m_AlternateDarkColor;
    public Color m_SpecialColor;

    public void PopulateJobDetails(JobDetails _details)
    {
        // The rank enum's integer value is used as the number of stars.
        m_StarRanking.DisplayStarRating((int)_details.m_JobRank);
        TimeStampText.SetText(_details.TimePosted);
        ExpiryTimeText.SetText(_details.ExpiryTime);
        JobTitleText.SetText(_details.JobTitle);

        storedDetails = _details;
    }

    public void JobSelected()
    {
        JobViewController.JobSelected(storedDetails);
    }


    //changing the color for each element
    public void ToggleAlternateDark()
    {
        SetColorBlock(m_AlternateDarkColor);
    }

    //special mission job info
    public void ToggleSpecialMission()
    {
        //apply special colorblock
        SetColorBlock(m_SpecialColor);
        m_TransferText.SetActive(true);
        // Special missions show transfer text instead of a star rating.
        m_StarRanking.HideStars();
    }

    //attempts to set the color block of the button
    private void SetColorBlock(Color _color)
    {
        // ColorBlock is a struct, so it is copied, changed and then assigned back; changing the
        // copy alone would do nothing.
        ColorBlock _alternate = GetComponent<Button>().colors;
        _alternate.normalColor = _color;
        GetComponent<Button>().colors = _alternate;
    }
}
