// The rating range of one job rank, set in the inspector on JobRankings.
using System;

[Serializable]
public class JobRankingRanges
{
    public int m_MinRating;
}
