/*
 * Connects the blueprint render texture and camera to the on-screen image, and creates one label
 * per linked access point. LinkBlueprintCam must run before LinkItem, DoesItemExist or
 * FindPosition. It finds the camera tagged BlueprintCam, passes it to the BlueprintDraggable on
 * the render image, and creates the list of stored points.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BlueprintViewer : MonoBehaviour
{

    [SerializeField] private BlueprintLabel labelPrefab;
    [SerializeField] private RenderTexture renderTexture;
    [SerializeField] private RawImage BlueprintRender;
    
    private Camera BlueprintCam;

    [SerializeField] private Transform LabelParent;

    private BlueprintDraggable _draggable;
    private List<AccessPoint> storedPoints;

    public void LinkBlueprintCam()
    {
        BlueprintRender.texture = renderTexture;

        BlueprintCam = GameObject.FindGameObjectWithTag("BlueprintCam").GetComponent<Camera>();
        _draggable = BlueprintRender.GetComponent<BlueprintDraggable>();
        _draggable.SetBlueprintCam(BlueprintCam.transform);

        // Calling this again replaces the list, so DoesItemExist forgets earlier points.
        storedPoints = new List<AccessPoint>();
    }

    public void LinkItem(AccessPoint HackItem)
    {
        // Duplicates are not rejected here, and each call creates another label.
        storedPoints.Add(HackItem);
        BlueprintLabel _label = Instantiate(labelPrefab, LabelParent);
        _label.SetObjectName(HackItem.ObjectName);
        _label.HackableAccessPoint = HackItem;
        _draggable.AddLabel(_label);

        _label.transform.localPosition = FindPosition(HackItem.transform);

        HackItem.m_BlueprintLabel = _label;
    }

    public bool DoesItemExist(AccessPoint HackItem)
    {
        if(storedPoints.Contains(HackItem))
        {
            return true;
        }

        return false;
    }

    public Vector3 FindPosition(Transform HackTransform)
    {
        Vector3 _screenPoint = BlueprintCam.WorldToScreenPoint(HackTransform.position);
        // The z (camera depth) is dropped, and the pixel coordinates on the camera's target are
        // used directly as the label's local position.
        _screenPoint = new Vector3(_screenPoint.x, _screenPoint.y);

        return _screenPoint;
    }
}
