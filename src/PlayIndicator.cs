/*
 * Moves a marker across its parent's width over a given duration. OnEnable records the parent's
 * width and the marker's start position. Play resets to that start before tweening to start plus
 * width. Stop snaps back and cancels tweens on this object.
 */
using UnityEngine;

public class PlayIndicator : MonoBehaviour
{
    private float width;
    private Vector3 startPos;
    
    [SerializeField] private float widthEnd;

    private void OnEnable()
    {
        Transform _parent = transform.parent;
        RectTransform _parentTransform = _parent.GetComponent<RectTransform>();
        width = _parentTransform.rect.width;

        startPos = transform.localPosition;
    }

    public void Play(float _duration)
    {
        Stop();

        LeanTween.moveLocal(this.gameObject, startPos + new Vector3(width, 0f), _duration);
    }

    public void Stop()
    {
        transform.localPosition = startPos;
        LeanTween.cancel(this.gameObject);
    }
}
