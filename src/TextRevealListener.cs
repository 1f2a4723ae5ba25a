/*
 * Default no-op callback that TextReveal calls on its own GameObject when a reveal finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextRevealListener : MonoBehaviour
{
    public virtual void TextComplete() { }
}
