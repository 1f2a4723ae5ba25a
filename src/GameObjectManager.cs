/*
 * Activates or deactivates elements of gameobjects chosen by index, e.g. "0,2" sets elements 0 and
 * 2.
 */
using UnityEngine;

public class GameObjectManager : Singleton<GameObjectManager>
{

    public GameObject[] gameobjects;
    private string[] arraylocations;

	// Use this for initialization
	void Start ()
    {
		
	}
	
    public void EnableGameObjects(string commaSeparatedLocations, bool enable)
    {
        arraylocations = commaSeparatedLocations.Split(',');
        foreach (string each in arraylocations)
        {
            // int.Parse throws on a non-numeric or empty entry, such as one left by a trailing
            // comma.
            gameobjects[int.Parse(each)].SetActive(enable);
        }
    }
}
