/// <summary>
/// The operator's current rank; the job board lets through only jobs of exactly this rank.
/// </summary>
public static class Rank
{
    public static JobRanking Operator = JobRanking.tutorial;
}
