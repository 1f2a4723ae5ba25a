/*
 * Watches a transform's local scale, in the editor as well as in play. On any change it shows the
 * scale's x times 1000, rounded up, in a TextMeshPro and sets a flag that IsDirty reports once.
 */
using UnityEngine;
using TMPro;

[ExecuteInEditMode]
public class DimensionMonitor : MonoBehaviour
{
    [SerializeField]
    private Transform m_DimensionT;
    [SerializeField]
    private TextMeshPro m_LengthDisplay;

    Vector3 m_StoredDimension = Vector3.zero;
    bool m_IsDirty = false;

    void Awake()
    {
        m_StoredDimension = m_DimensionT.localScale;
    }
    void OnGUI()
    {
        if (CheckLengths())
        {
            m_StoredDimension = m_DimensionT.localScale;

            // For x = 0.1234 the product is 123.4, which rounds up to 124.
            int cmLength = Mathf.CeilToInt(m_StoredDimension.x * 1000f);
            m_LengthDisplay.SetText(cmLength.ToString());

            m_IsDirty = true;
        }
    }
    bool CheckLengths()
    {
        bool returnVal = false;
        if (m_StoredDimension != m_DimensionT.localScale)
            returnVal = true;
        return returnVal;
    }
    // Only returns true once per change, then resets
    public bool IsDirty()
    {
        bool returnVal = false;
        if (m_IsDirty)
        {
            returnVal = true;
            m_IsDirty = false;
        }
        return returnVal;
    }
    public float GetLength() { return m_StoredDimension.x; }
}
