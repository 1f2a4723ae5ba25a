/// <summary>
/// Job and operator ranks, lowest first; JobRankings indexes its list and JobInfo counts stars by
/// the integer value.
/// </summary>
public enum JobRanking
{
    tutorial,
    novice,
    normal,
    advanced,
    expert
}
