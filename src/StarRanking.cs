using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a job's rank on the job board as a row of stars.
/// </summary>
public class StarRanking : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> m_Stars = new List<GameObject>();

    /// <summary>
    /// Shows the first _rating stars and hides the rest; a rating above the star count shows all.
    /// </summary>
    public void DisplayStarRating(int _rating)
    {
        for (int i = 0; i < m_Stars.Count; i++)
        {
            m_Stars[i].SetActive(i < _rating);
        }
    }

    public void HideStars()
    {
        DisplayStarRating(0);
    }
}
