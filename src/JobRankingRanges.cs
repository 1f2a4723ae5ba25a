using System;

/// <summary>
/// The rating range of one job rank, set in the inspector on JobRankings.
/// </summary>
[Serializable]
public class JobRankingRanges
{
    public int m_MinRating;
}
