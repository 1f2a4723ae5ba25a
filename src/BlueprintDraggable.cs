/*
 * Lets the player pan and zoom an orthographic blueprint camera by dragging over or scrolling on
 * this UI element, or by holding X, and keeps label children placed over their access points.
 * SetBlueprintCam must run before any drag, scroll or zoom, since the camera and WorldBounds
 * references are set only there. Labels are registered through AddLabel. After every move or zoom,
 * and every 0.1 seconds from a coroutine started in Awake, each label is placed using the parent
 * BlueprintViewer's FindPosition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class BlueprintDraggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
{
    private Camera BlueprintCam;
    private Transform BlueprintCamTransform;
    private Transform LabelParent;

    public float ZoomMultiplier = 1.0f;

    private float screenWidth;
    private float screenHeight;

    private float screenWidthPercentage;
    private float screenHeightPercentage;

    [SerializeField] private float m_MinZoom;
    [SerializeField] private float m_MaxZoom;

    [SerializeField] private RenderTexture camTexture;

    private List<BlueprintLabel> HackableItems;
    private BlueprintViewer Viewer;
    private WorldBounds bounds;

    private void Awake()
    {
        LabelParent = transform.GetChild(0);
        screenWidth = GetComponent<RectTransform>().rect.width;
        screenHeight = GetComponent<RectTransform>().rect.height;

        // These are ratios of render texture size to this rect's size, so a 1024-wide texture on a
        // 512-wide rect gives 2.
        screenWidthPercentage = camTexture.width / screenWidth;
        screenHeightPercentage = camTexture.height / screenHeight;

        HackableItems = new List<BlueprintLabel>();

        Viewer = transform.parent.GetComponent<BlueprintViewer>();

        StartCoroutine(UpdateLabels());
    }

    private IEnumerator UpdateLabels()
    {
        while (true)
        {
            UpdateLabelPositioning();
            yield return new WaitForSeconds(0.1f);
        }

    }

    public void SetBlueprintCam(Transform _transform)
    {
        BlueprintCamTransform = _transform;
        BlueprintCam = BlueprintCamTransform.GetComponent<Camera>();
        // Takes the first active WorldBounds in the scene, which MoveCamera needs to reject moves
        // out of bounds.
        bounds = FindObjectOfType<WorldBounds>().GetComponent<WorldBounds>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        MoveCamera(eventData.delta);

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The last pointer delta of the drag is applied as well.
        MoveCamera(eventData.delta);

    }

    public void OnScroll(PointerEventData eventData)
    {
        ZoomCamera(eventData.scrollDelta.y);
    }

    private void Update()
    {
        // Holding X zooms in by 10 units of orthographic size per second, scaled by frame time.
        if(Input.GetKey("x"))
        {
            ZoomCamera(10f * Time.deltaTime);
        }
    }

    /// <summary>
    /// A positive amount shrinks the orthographic size (zooms in), and a negative amount grows it.
    /// Clamping applies only in the direction of travel. For example, size 5 with min 2 and amount
    /// 4 gives 1, which is clamped to 2. A size already outside the range that moves back toward it
    /// is left as computed.
    /// </summary>
    public void ZoomCamera(float zoomAmount)
    {
        float _currentZoom = BlueprintCam.orthographicSize;
        float _newZoom = _currentZoom - zoomAmount;

        if (zoomAmount > 0f && _newZoom < m_MinZoom)
        {
            _newZoom = m_MinZoom;
        }
        else if (zoomAmount < 0f && _newZoom > m_MaxZoom)
        {
            _newZoom = m_MaxZoom;
        }

        BlueprintCam.orthographicSize = _newZoom;
        UpdateLabelPositioning();
    }

    private void MoveCamera(Vector2 delta)
    {
        // The delta is negated so the view follows the drag like a grabbed map. Screen x moves
        // world x and screen y moves world z. For example, delta (20, 0) at 0.02 seconds per frame
        // with multiplier 1 moves the camera by (-0.4, 0, 0).
        Vector2 _delta = -delta * Time.deltaTime;

        Vector3 _move = new Vector3(_delta.x, 0f, _delta.y) * ZoomMultiplier;
        Vector3 _newPosition = BlueprintCamTransform.position + _move;

        // A move that would leave the bounds is dropped whole rather than slid along the edge.
        if (bounds.isWithinBounds(_newPosition))
        {
            BlueprintCamTransform.position = _newPosition;
        }

        UpdateLabelPositioning();

    }

    public void UpdateLabelPositioning()
    {
        HackableItems.ForEach((BlueprintLabel _label) =>
        {
            _label.transform.localPosition = Viewer.FindPosition(_label.HackableAccessPoint.transform);
        });
    }

    public void AddLabel(BlueprintLabel _label)
    {
        HackableItems.Add(_label);
    }
}
