using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Polls the JobServer each frame and adds a row for every job it has not shown yet.
/// </summary>
public class JobListings : MonoBehaviour
{
    [SerializeField]
    private Transform JobListingsView = null;
    [SerializeField]
    private JobInfo JobSummaryPrefab = null;

    [SerializeField]
    private float PollingTime = 0;
    private JobServer ServerRef;

    //for toggling alternate colorblocks
    private bool m_AlternateToggle;

    [SerializeField]
    private JobViewController ViewController = null;

    private void OnEnable()
    {
        //cache the server reference
        FindJobServer();
    }

    public void AddJob(JobDetails _details)
    {
        //instanitate and populate a new job summary prefab;
        JobInfo _job = Instantiate(JobSummaryPrefab, JobListingsView);
        // This has to be set before a click, because JobInfo forwards selections to it.
        _job.JobViewController = ViewController;
        _job.PopulateJobDetails(_details);

        //toggle the alternate if true
        if(m_AlternateToggle)
        {
            _job.ToggleAlternateDark();
        }
        // Flips on every add, so rows alternate, starting with the normal colour.
        m_AlternateToggle = !m_AlternateToggle;

        //check if special mission - toggle special values
        if(_details.m_SpecialMission)
        {
            _job.ToggleSpecialMission();
        }
    }

    private void FindJobServer()
    {
        // If no JobServer exists this line throws, and Update will retry each frame.
        ServerRef = FindObjectOfType<JobServer>();
        // Marking the server dirty makes the next Update pull the full list again.
        ServerRef.isDirty = true;
    }

    private void Update()
    {
        
        if(ServerRef == null)
        {
            FindJobServer();
            return;
        }

        if(ServerRef.isDirty)
        {
            ServerRef.isDirty = false;

            //get the jobs sent only from this child count onwards - to filter out old jobs
            List<JobDetails> _jobList = ServerRef.GetDetailsFromIndexOnwards(JobListingsView.childCount);
            _jobList.ForEach(_details => 
            {
                AddJob(_details);
            });

        }

    }
}
