/*
 * Shows an area's size as text built from two DimensionMonitor lengths, and rebuilds it on an
 * OnGUI pass only when either monitor reports a change, in the editor as well as in play.
 */
using UnityEngine;
using TMPro;

[ExecuteInEditMode]
public class AreaDimensionMonitor : MonoBehaviour
{
    [SerializeField]
    private DimensionMonitor m_HorizontalMonitor;
    [SerializeField]
    private DimensionMonitor m_VerticalMonitor;
    [SerializeField]
    private TextMeshPro m_AreaDimensionsDisplay;

    void OnGUI()
    {
        if (m_HorizontalMonitor.IsDirty() || m_VerticalMonitor.IsDirty())
            UpdateDisplay();
    }
    void UpdateDisplay()
    {
        // Each length is multiplied by 10 and shown with one decimal place, so a length of 0.25
        // displays as 2.5m.
        float hVal = m_HorizontalMonitor.GetLength() * 10f;
        float vVal = m_VerticalMonitor.GetLength() * 10f;

        m_AreaDimensionsDisplay.SetText(string.Format("{0}m  x  {1}m", hVal.ToString("F1"), vVal.ToString("F1")));
    }
}
