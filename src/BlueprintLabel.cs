/*
 * Animates a blueprint label into view. It scales up from zero with an overshooting ease, then its
 * name text slides 10 units in from the left and fades from transparent to opaque, each step
 * taking half a second.
 */
using UnityEngine;
using TMPro;

public class BlueprintLabel : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI HackableObjectName;
    public AccessPoint HackableAccessPoint;

    private void Awake()
    {
        transform.localScale = Vector3.zero;
        HackableObjectName.alpha = 0.0f;
        LeanTween.scale(this.gameObject, Vector3.one, 0.5f).setEaseInOutBack().setOnComplete(MoveAndFadeInText);
    }

    private void MoveAndFadeInText()
    {
        float _oldX = HackableObjectName.transform.localPosition.x;
        HackableObjectName.transform.localPosition -= new Vector3(10f, 0f, 0f);

        LeanTween.moveLocalX(HackableObjectName.gameObject, _oldX, 0.5f).setEaseInOutQuad();

        LeanTween.value(this.gameObject, 0f, 1f, 0.5f).setOnUpdate((float alpha) =>
        {
            HackableObjectName.alpha = alpha;
        });

    }

    public void SetObjectName(string itemName)
    {
        HackableObjectName.SetText(itemName);
    }
}
