// Host marker: the host prints this object's text line by line as it changes (console log, boot log, call).
using UnityEngine;

public class FollowedText : MonoBehaviour
{
}
