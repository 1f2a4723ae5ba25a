/*
 * On Awake, fills availableCameras with the SecurityCamera of each child in a random order and
 * names them Cam1, Cam2 and so on in that order. GenerateCameraLinks then walks the children in
 * order and appends any camera the list lacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraServer : SubNetwork
{
    public List<SecurityCamera> availableCameras;

    // Use this for initialization
    void Awake ()
    {
        PopulateCameras();
        GenerateCameraLinks();
	}
	void PopulateCameras()
	{
		availableCameras = new List<SecurityCamera>();

		int childCount = transform.childCount;
		List<int> possibleVals = new List<int>();
		for (int a = 0; a < childCount; a++)
			possibleVals.Add(a);

        int curNum = 0;
		while (possibleVals.Count > 0)
		{
			// Taking a random remaining index and removing it shuffles the children with no
			// repeats: with three children, the picks 2, 0, 1 name child 2 Cam1, child 0 Cam2 and
			// child 1 Cam3.
			int randIndex = Random.Range(0, possibleVals.Count);
			int chosenVal = possibleVals[randIndex];
			possibleVals.RemoveAt(randIndex);

			Transform child = transform.GetChild(chosenVal);
		    SecurityCamera curCam = child.GetComponent<SecurityCamera>();
		    // Every child must carry a SecurityCamera, because the name is set on it without a
		    // check.
		    curCam.ObjectName = "Cam" + (curNum + 1);
            curNum++;
			availableCameras.Add(curCam);
		}
	}
    void GenerateCameraLinks()
    {
        int childCount = this.transform.childCount;
        for (int a = 0; a < childCount; a++)
        {
            Transform child = transform.GetChild(a);
            // PopulateCameras has listed each camera already, so only a missing one is added.
            if (!availableCameras.Contains(child.GetComponent<SecurityCamera>()))
                availableCameras.Add(child.GetComponent<SecurityCamera>());
        }
    }
}
