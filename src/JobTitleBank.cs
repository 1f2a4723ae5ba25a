/*
 * Hands out job bank entries in random order without repeating one until every entry has been
 * drawn, then starts a fresh pass from the full list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class JobBankEntry
{
    public string m_JobTitle;

    public string m_JobDescription;

    public JobRanking m_JobRanking;

}

public class JobTitleBank : MonoBehaviour 
{
    public List< JobBankEntry > m_JobBankEntries;

    List< JobBankEntry > m_AvailableEntries = new List< JobBankEntry >( );

    public JobBankEntry GetRandomJob()
    {
        //Replenish list if all entries have been read
        if( m_AvailableEntries.Count == 0 )
        {
            ReplenishList( );
        }

        int index = UnityEngine.Random.Range( 0, m_AvailableEntries.Count );

        JobBankEntry job = m_AvailableEntries[ index ];

        //Remove job from list to avoid dupes
        m_AvailableEntries.RemoveAt( index );

        return job;
    }

    void ReplenishList( )
    {
        // ToList makes a new list, so removing drawn entries leaves the authored m_JobBankEntries
        // untouched.
        m_AvailableEntries = m_JobBankEntries.ToList( );
    }

}
