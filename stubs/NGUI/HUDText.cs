// Stand-in for NGUI's HUD Text add-on, as this game's copy has it (gradient colours, an effect object shown with the text).
// Each Add shows a label child that stays for its duration and then goes; nothing is drawn or animated.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    class Entry
    {
        public float time;
        public float stay;
        public UILabel label;
        public GameObject effect;
    }

    public AnimationCurve offsetCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(3f, 40f));
    public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe(1f, 1f), new Keyframe(3f, 0f));
    public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.25f, 1f));
    public Color gradientTop = Color.white;
    public Color gradienBottom = Color.white;

    List<Entry> entries = new List<Entry>();

    public bool isVisible { get { return entries.Count != 0; } }

    public void Add(object obj, Color c, float stayDuration) { Add(obj, c, stayDuration, null); }

    public void Add(object obj, Color c, float stayDuration, GameObject effectObject)
    {
        GameObject child = new GameObject("HUDText");
        child.transform.parent = transform;
        child.layer = gameObject.layer;
        UILabel label = child.AddComponent<UILabel>();
        label.text = obj == null ? "" : obj.ToString();
        label.color = c;

        Entry entry = new Entry { time = Time.realtimeSinceStartup, stay = stayDuration, label = label };
        if (effectObject != null)
        {
            entry.effect = (GameObject)Object.Instantiate(effectObject);
            entry.effect.transform.parent = child.transform;
            entry.effect.SetActive(true);
        }
        entries.Add(entry);
    }

    // An entry goes once its stay and the alpha curve's fade are over.
    void Update()
    {
        float now = Time.realtimeSinceStartup;
        float fade = alphaCurve.length > 0 ? alphaCurve[alphaCurve.length - 1].time : 0f;
        for (int i = entries.Count - 1; i >= 0; --i)
        {
            Entry e = entries[i];
            if (now - e.time < e.stay + fade)
                continue;
            entries.RemoveAt(i);
            Object.Destroy(e.label.gameObject);
        }
    }
}
