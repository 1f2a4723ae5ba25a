/*
 * Looks up the minimum rating set for each job ranking, using a list that Awake builds from five
 * ranges set in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class JobRankings : MonoBehaviour
{
    public JobRankingRanges m_Tutorial;
    public JobRankingRanges m_Novice;
    public JobRankingRanges m_Normal;
    public JobRankingRanges m_Advanced;
    public JobRankingRanges m_Expert;

    private List<JobRankingRanges> m_CollatedRankings;

    private void Awake()
    {
        InitialiseCollatedRankings();
    }

    private void InitialiseCollatedRankings ()
    {
        // GetMinimumRating indexes this list by the enum's integer value, so this Add order must
        // match JobRanking's order.
        m_CollatedRankings = new List<JobRankingRanges>();

        m_CollatedRankings.Add(m_Tutorial);
        m_CollatedRankings.Add(m_Novice);
        m_CollatedRankings.Add(m_Normal);
        m_CollatedRankings.Add(m_Advanced);
        m_CollatedRankings.Add(m_Expert);
    }

    public int GetMinimumRating (JobRanking _ranking)
    {
        // Works only after Awake has built the list.
        return m_CollatedRankings[(int)_ranking].m_MinRating;
    }
}
