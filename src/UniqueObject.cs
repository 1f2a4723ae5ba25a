using System.Collections.Generic;
using UnityEngine;

public class UniqueObject : MonoBehaviour
{
    public string uniqueId = string.Empty;
    public bool keepFirstInstance = true;

    private void Awake()
    {
        // Whenever an instance is created, check for uniqueness
        CheckDuplicates();
    }

    /// <summary>
    /// FindObjectsOfType only returns active objects, so inactive duplicates are not seen.
    /// </summary>
    public void CheckDuplicates()
    {
        // Gets all instances of UniqueObject in scene
        List<UniqueObject> instances = new List<UniqueObject>(FindObjectsOfType<UniqueObject>());

        //Keep earliest instance, delete others
        if (keepFirstInstance)
        {
            // Check for duplicates of uniqueId
            int dupeIndex = instances.FindIndex(obj => obj != this && obj.uniqueId.ToLower() == uniqueId.ToLower());
            // If a duplicate exists destroy itself
            if (dupeIndex != -1)
            {
                // The newcomer removes itself when a match already exists, so the earliest
                // instance survives.
                DestroyImmediate(gameObject);
            }
        }
        // Keep final instance
        else
        {
            // Check and destroy all duplicate instances
            instances.ForEach(obj =>
            {
                if (obj != this && obj.uniqueId.ToLower() == uniqueId.ToLower())
                {
                    // The newcomer removes every other match, so the latest instance survives.
                    DestroyImmediate(obj.gameObject);
                }
            });
        }

    }
}
