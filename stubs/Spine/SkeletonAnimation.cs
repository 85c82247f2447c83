// Stand-in for the Spine Unity runtime (spine-unity SkeletonDataAsset, AtlasAsset, SkeletonAnimation): a skeleton asset and the
// component that plays it, its state moved on by the engine's Update loop. Nothing is drawn.
using Spine;
using UnityEngine;

public class AtlasAsset : ScriptableObject
{
    public TextAsset atlasFile;
    public Material[] materials = new Material[0];
}

/// <summary>A skeleton asset: its skeleton file (JSON) when it has one, else a placeholder named after the asset, as art is here.</summary>
public class SkeletonDataAsset : ScriptableObject
{
    public AtlasAsset[] atlasAssets = new AtlasAsset[0];
    public TextAsset skeletonJSON;
    public float scale = 1;
    public string[] fromAnimation = new string[0];
    public string[] toAnimation = new string[0];
    public float[] duration = new float[0];
    public float defaultMix;

    SkeletonData skeletonData;
    AnimationStateData stateData;

    public void Reset() { skeletonData = null; stateData = null; }

    public SkeletonData GetSkeletonData(bool quiet)
    {
        if (skeletonData != null) return skeletonData;
        if (skeletonJSON == null)
            skeletonData = SkeletonData.Placeholder(name);
        else
        {
            skeletonData = new SkeletonJson { Scale = scale }.ReadSkeletonData(skeletonJSON.text);
            skeletonData.name = name;
        }
        stateData = new AnimationStateData(skeletonData) { defaultMix = defaultMix };
        return skeletonData;
    }

    public AnimationStateData GetAnimationStateData()
    {
        if (stateData == null) GetSkeletonData(false);
        return stateData;
    }
}

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class SkeletonAnimation : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;
    public string initialSkinName;
    public bool valid;
    public Spine.Skeleton skeleton;
    public Spine.AnimationState state;
    public float timeScale = 1;
    public bool loop;
    [SerializeField] string _animationName;

    public Spine.Skeleton Skeleton { get { return skeleton; } }

    /// <summary>The animation on track 0; setting it plays that animation there (with loop), or clears the track.</summary>
    public string AnimationName
    {
        get
        {
            if (state == null) return _animationName;
            TrackEntry entry = state.GetCurrent(0);
            return entry == null ? null : entry.Animation.Name;
        }
        set
        {
            if (_animationName == value) return;
            _animationName = value;
            if (state == null) return;
            if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
            else state.SetAnimation(0, value, loop);
        }
    }

    void Awake()
    {
        // What RequireComponent asks of the engine: the renderer the game reaches for beside the animation.
        if (GetComponent<MeshFilter>() == null) gameObject.AddComponent<MeshFilter>();
        if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>();
        Reset();
    }

    /// <summary>Builds a fresh skeleton and state from the asset (none without one).</summary>
    public void Reset()
    {
        valid = false;
        if (!skeletonDataAsset) return;
        SkeletonData data = skeletonDataAsset.GetSkeletonData(false);
        if (data == null) return;
        valid = true;
        skeleton = new Spine.Skeleton(data);
        if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default") skeleton.SetSkin(initialSkinName);
        state = new Spine.AnimationState(skeletonDataAsset.GetAnimationStateData());
        if (!string.IsNullOrEmpty(_animationName))
        {
            state.SetAnimation(0, _animationName, loop);
            Update(0);
        }
    }

    public void Update() { Update(Time.deltaTime); }

    public void Update(float delta)
    {
        if (!valid) return;
        delta *= timeScale;
        skeleton.Update(delta);
        state.Update(delta);
        state.Apply(skeleton);
        skeleton.UpdateWorldTransform();
    }
}
