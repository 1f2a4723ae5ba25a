/*
 * Holds two JobDetails entries assigned in the Inspector.
 */
using UnityEngine;

public class Job_Tutorials : MonoBehaviour
{
    public JobDetails m_MissionOne;
    public JobDetails m_MissionTwo;
}
