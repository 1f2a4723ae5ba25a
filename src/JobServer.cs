using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using XNode;

//Contains information read from the database
[Serializable]
public class JobDetails
{
	public int UniqueID;
	public JobRanking m_JobRank;
	public DateTime m_SavedTime;
	public string TimePosted;
	public string ExpiryTime;
	public string JobTitle;
	public string JobDescription;
	public string SceneName;
	public bool m_SpecialMission;
}


/// <summary>
/// Keeps registered jobs in list order and a drifting count of online operators.
/// </summary>
public class JobServer : MonoBehaviour
{
	
//Details are read from a database

	private List<JobDetails> registeredJobs;

	//ActiveOperators is the amount of players currently connected
	int m_NumberOfActiveOperators;
	[SerializeField]
	int m_MinOperators;
	[SerializeField]
	int m_MaxOperators;

	public bool isDirty; //check if new job has added

	public delegate void ActiveOperatorAdjustment(int _newOperatorCount);
	public static event ActiveOperatorAdjustment OnActiveOperatorAdjust;

	bool m_DisplayRegistered;

	/// <summary>
	/// The list is created here unless AddJob made it first, so jobs added by an earlier Awake stay.
	/// </summary>
	void Awake( )
	{
		if( registeredJobs == null )
		{
			ClearServer( );
		}
		GenerateOperatorAmount( );
		StartCoroutine( AdjustOperators( ) );
	}

    public void AddJob( JobDetails _details )
    {
		if( registeredJobs == null )
		{
			ClearServer( );
		}

		//Adds onto the end of list
		AddJob( _details, registeredJobs.Count ) ;
	}

	public void AddJob( JobDetails _details, int index )
	{
		if( registeredJobs == null )
		{
			ClearServer( );
		}

		// An index at or past the end only appends, so the caller's own TimePosted and ExpiryTime
		// are kept.
		if( index >= registeredJobs.Count )
		{
			//Adds onto the end of list
			registeredJobs.Add( _details );

		}
		else
		{
			JobDetails _initialDetails = registeredJobs[ index ];
			// The newer entry above the index is read, so an insert index must be at least 1.
			JobDetails _nextDetails = registeredJobs[ index - 1 ];

			//Timespan between the next two entries is used to generate new entry
			TimeSpan span = _nextDetails.m_SavedTime.Subtract( _initialDetails.m_SavedTime );
			// Minutes is only the minutes part of the span (at most 59), not TotalMinutes.
			int minute = span.Minutes;
			
			// For entries 30 minutes apart, minute is 30 and the offset is 1 to 14 minutes,
			// because the int Range excludes its upper bound.
			DateTime savedTime = _initialDetails.m_SavedTime.AddMinutes( UnityEngine.Random.Range( 1, minute / 2 ) );
			_details.m_SavedTime = savedTime;
			_details.TimePosted = string.Format( "{0}:{1}", savedTime.Hour.ToString( "D2" ), savedTime.Minute.ToString( "D2" ) );

			//Generate time the job is set to expire
			DateTime expiryTime = savedTime.AddMinutes( UnityEngine.Random.Range( 240, 720 ) );
			// Expiry falls 240 to 719 minutes after posting. HH:mm carries no date, so a time past
			// midnight shows as an early hour.
			_details.ExpiryTime = string.Format( "{0}:{1}", expiryTime.Hour.ToString( "D2" ), expiryTime.Minute.ToString( "D2" ) );
			
			registeredJobs.Insert( index, _details );

		}

		// Set on both paths so the board knows to redraw.
		isDirty = true;

	}

	public void ClearServer( )
	{
		registeredJobs = new List<JobDetails>( );
	}

	public List<JobDetails> GetDetailsFromIndexOnwards( int indexRef )
	{
		List<JobDetails> _details = new List<JobDetails>( );
		for( int i = indexRef; i < registeredJobs.Count; ++i )
		{
			_details.Add( registeredJobs[ i ] );
		}

		return _details;
	}

	public void ToggleRegistration( bool _register )
	{
		m_DisplayRegistered = _register;
	}

	void GenerateOperatorAmount( )
	{
		// The int Range excludes its upper bound, so m_MaxOperators itself is never drawn.
		m_NumberOfActiveOperators = UnityEngine.Random.Range( m_MinOperators, m_MaxOperators );
	}

	public int GetOperatorAmount( )
	{
		return m_NumberOfActiveOperators;
	}

	/* 
	 * This co-routine increases/decreases the amount of online operators every few seconds
	 * Creates the illusion of multiple users using the terminal.
	*/ 
	IEnumerator AdjustOperators( )
	{
		while( true )
		{
			float waitTimer = UnityEngine.Random.Range( 5, 10 );
			yield return new WaitForSeconds( waitTimer );

			// Each step is 2 to 7 operators, with the sign chosen 50/50. No bounds are applied
			// after the start.
			int _AdjustedOperators = UnityEngine.Random.Range( 2, 8 );

			if( UnityEngine.Random.Range( 0, 2 ) == 0 )
			{
				_AdjustedOperators = -_AdjustedOperators;
			}

			m_NumberOfActiveOperators += _AdjustedOperators;

			// Raised only while a display has registered through ToggleRegistration.
			if( m_DisplayRegistered )
			{
				OnActiveOperatorAdjust.Invoke( m_NumberOfActiveOperators );
			}
			
		}

	}

}
