/*
 * Slides a container holding a summary list and a detail view sideways. Start first moves the
 * detail view one list-width to the right. The transition methods then tween this object's x
 * between its start and one list-width to the left, so either panel comes into view.
 */
using UnityEngine;

public class Details_DisplayController : MonoBehaviour
{
    [SerializeField] private RectTransform SummaryList;
    [SerializeField] private RectTransform DetailView;
    [SerializeField] private float transitionSpeed = 0.2f;

    private Vector3 startPosition;
    private float appWidth;

    private void Start()
    {
        appWidth = SummaryList.rect.width;
        DetailView.localPosition += new Vector3(appWidth, 0f, 0f);
        DetailView.gameObject.SetActive(true);

        startPosition = transform.localPosition;
    }

    public void TransitionToNote()
    {
        LeanTween.moveLocalX(this.gameObject, startPosition.x - appWidth, transitionSpeed).setEaseInOutQuad();
    }

    public void TransitionToList()
    {
        LeanTween.moveLocalX(this.gameObject, startPosition.x, transitionSpeed).setEaseInOutQuad();
    }

    /// <summary>
    /// Snaps back instantly without tweening, keeping y and z.
    /// </summary>
    public void ResetToList()
    {
        Vector3 _position = transform.localPosition;
        transform.localPosition = new Vector3(startPosition.x, _position.y, _position.z);
    }
}
