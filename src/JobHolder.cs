/*
 * Holds a list of mission scene names that is set in the Unity inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class JobHolder : MonoBehaviour
{
    [SerializeField] private List<string> MissionSceneNames = null;
}
