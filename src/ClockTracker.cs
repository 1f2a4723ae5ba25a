/*
 * Registers with the SystemClock singleton on Awake and writes each time it receives into the
 * clock text, at the detail level set by m_ClockDepth.
 */
using UnityEngine;
using TMPro;

public class ClockTracker : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI ClockText;
    [SerializeField] private ClockDepth m_ClockDepth;

    public void Awake()
    {
        Singleton<SystemClock>.Instance.RegisterClock(this);
    }

    public void UpdateTime(System.DateTime currentDateTime)
    {
        // Hours and minutes are always zero-padded to two digits. The time 9:05:07.042 gives
        // 09:05, 09:05:07 or 09:05:07:042 depending on depth. Any other depth keeps hours and
        // minutes only.
        string _timeText = string.Format("{0}:{1}", currentDateTime.Hour.ToString("D2"), currentDateTime.Minute.ToString("D2"));

        switch (m_ClockDepth)
        {
            case ClockDepth.hour_minute_second:
                _timeText = string.Format("{0}:{1}", _timeText, currentDateTime.Second.ToString("D2"));
                break;
            case ClockDepth.hour_minute_second_milli:
                _timeText = string.Format("{0}:{1}:{2}", _timeText, currentDateTime.Second.ToString("D2"), currentDateTime.Millisecond.ToString("D3"));
                break;
        }


        ClockText.text = _timeText;
    }
}
