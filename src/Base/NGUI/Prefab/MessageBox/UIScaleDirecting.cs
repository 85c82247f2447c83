/*
 * Each time the object is enabled, its scale restarts at EXT_StartScale and grows linearly to 1
 * over EXT_Duration seconds.
 */
using UnityEngine;

/// <summary>
/// 켜질 때 작은 크기에서 원래 크기로 커지는 연출
/// </summary>
public class UIScaleDirecting : MonoBehaviour
{
    public float EXT_StartScale = 0.8f;
    public float EXT_Duration = 0.15f;

    Vector3 m_scale = Vector3.one;
    float m_time = 0f;

    void OnEnable()
    {
        m_time = 0f;
        transform.localScale = m_scale * EXT_StartScale;
    }

    void Update()
    {
        if (m_time >= EXT_Duration)
        {
            return;
        }
        m_time += Time.deltaTime;
        // With the defaults, 0.075 s in gives rate 0.5 and scale 0.9.
        float rate = Mathf.Clamp01(m_time / EXT_Duration);
        transform.localScale = m_scale * Mathf.Lerp(EXT_StartScale, 1f, rate);
    }
}
