using UnityEngine;

/// <summary>
/// 버튼마다 따로 주는 클릭 사운드 (없으면 GUISound 의 기본 클릭음)
/// </summary>
public class GUIClickSound : MonoBehaviour
{
    public AudioClip audioClip;
}
