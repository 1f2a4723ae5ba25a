/*
 * Fills the job server on Awake with randomly generated listings, then queues the first tutorial
 * mission after a random delay. GenerateJobs sets a shared clock to the current time. Each
 * GenerateJob call moves that clock further back, so every listing is posted no later than the one
 * before it. Titles, descriptions and ranks come from a JobTitleBank on the same GameObject.
 */
using UnityEngine;

public class JobGenerator : MonoBehaviour
{
    [SerializeField] private JobServer m_JobServer = null;

    private JobTitleBank m_JobTitleBank = null;
    private JobRankings m_JobRankings = null;

    private System.DateTime m_StoredTime;

    [SerializeField] private int m_JobsToGenerate = 100;


    private void Awake()
    {
        // Both lookups find only components on this same GameObject, and GenerateJobs below needs
        // m_JobTitleBank to be set already.
        m_JobTitleBank = GetComponent<JobTitleBank>();
        m_JobRankings = GetComponent<JobRankings>();

        GenerateJobs();

        Job_Tutorials _tutorials = GetComponent<Job_Tutorials>();

        // Integer Random.Range excludes its maximum, so the delay is 2 to 9.
        int _randomDelay = Random.Range(2, 10);
        m_JobServer.AddJob(_tutorials.m_MissionOne, _randomDelay);
    }

    void GenerateJobs()
    {
        m_StoredTime = System.DateTime.Now;

        for (int i = 0; i < m_JobsToGenerate; i++)
        {
            m_JobServer.AddJob(GenerateJob());
        }
    }

    private JobDetails GenerateJob()
    {
        JobDetails _job = new JobDetails();

        _job.UniqueID = Random.Range(1000, int.MaxValue);

        //removes time between 0 and 45 minutes
        m_StoredTime = m_StoredTime.AddMinutes(-Random.Range(0, 45));
        // The step is cumulative: steps of 10 and then 30 minutes post the second job 40 minutes
        // before generation began.
        _job.m_SavedTime = m_StoredTime;

        //hours: minutes, minutes start at :00
        _job.TimePosted = string.Format("{0}:{1}", m_StoredTime.Hour.ToString("D2"), m_StoredTime.Minute.ToString("D2"));

        //add time until job expreis
        System.DateTime _time = m_StoredTime.AddMinutes(Random.Range(240, 720));
        // The expiry is 240 to 719 minutes after posting. Only the hour and minute are kept, so a
        // post at 22:00 plus 300 minutes shows 03:00.
        _job.ExpiryTime = string.Format("{0}:{1}", _time.Hour.ToString("D2"), _time.Minute.ToString("D2"));

        JobBankEntry _randomJob = m_JobTitleBank.GetRandomJob();

        _job.m_JobRank = _randomJob.m_JobRanking;
        _job.JobTitle = _randomJob.m_JobTitle;
        _job.JobDescription = _randomJob.m_JobDescription;

        _job.SceneName = "Sandbox";

        return _job;
    }

    int GetDifficulty (JobRanking _ranking)
    {
        int difficulty = 0;

        switch (_ranking)
        {
            case JobRanking.novice:
                break;

            case JobRanking.normal:
                break;

            case JobRanking.advanced:
                break;

            case JobRanking.expert:
                break;
            
        }

        return difficulty;
    }
}
