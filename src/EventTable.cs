/*
 * Maps string keys to UnityEvents set up in the inspector, and EventClip looks events up here by
 * name when Timeline builds its graph. Lookups scan in list order, so with duplicate keys the
 * first entry wins.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class EventTable : MonoBehaviour
{
	[System.Serializable]
	private struct Entry
	{
		public string m_Key;
		public UnityEvent m_Event;
	}

	[SerializeField]
	private List<Entry> m_Entries = new List<Entry>();

	public UnityEvent GetEvent(string key, bool addIfNotFound = false)
	{
		for (int i = 0; i < m_Entries.Count; ++i)
		{
			if (m_Entries[i].m_Key == key)
			{
				return m_Entries[i].m_Event;
			}
		}

		// Only this path grows the table, and the new entry's event starts with no listeners.
		if (addIfNotFound)
		{
			m_Entries.Add(new Entry() { m_Key = key, m_Event = new UnityEvent() });
			return m_Entries[m_Entries.Count-1].m_Event;
		}

		return null;
	}

	public int IndexOf(UnityEvent evt)
	{
		for (int i = 0; i < m_Entries.Count; ++i)
		{
			if (m_Entries[i].m_Event == evt)
			{
				return i;
			}
		}
		return -1;
	}
}
