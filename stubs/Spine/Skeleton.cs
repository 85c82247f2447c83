// Stand-in for the Spine runtime's posed skeleton (spine-csharp Skeleton, Bone): bones with world positions, skin, colour, flip.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Spine
{
    public class Bone
    {
        public BoneData data;
        public Bone parent;
        public float x, y, rotation, scaleX, scaleY;
        public float worldX, worldY, worldRotation, worldScaleX, worldScaleY;
        float m00 = 1, m01, m10, m11 = 1;

        public Bone(BoneData data, Bone parent) { this.data = data; this.parent = parent; SetToSetupPose(); }
        public BoneData Data { get { return data; } }
        public Bone Parent { get { return parent; } }
        public float X { get { return x; } set { x = value; } }
        public float Y { get { return y; } set { y = value; } }
        public float Rotation { get { return rotation; } set { rotation = value; } }
        public float ScaleX { get { return scaleX; } set { scaleX = value; } }
        public float ScaleY { get { return scaleY; } set { scaleY = value; } }
        public float WorldX { get { return worldX; } }
        public float WorldY { get { return worldY; } }
        public float WorldRotation { get { return worldRotation; } }

        public void SetToSetupPose() { x = data.x; y = data.y; rotation = data.rotation; scaleX = data.scaleX; scaleY = data.scaleY; }

        /// <summary>Places the bone in the skeleton's space from its parent's place and its own offset, turn and scale.</summary>
        public void UpdateWorldTransform(bool flipX, bool flipY)
        {
            if (parent != null)
            {
                worldX = x * parent.m00 + y * parent.m01 + parent.worldX;
                worldY = x * parent.m10 + y * parent.m11 + parent.worldY;
                // Scale and rotation always inherit from the parent here; spine-csharp lets bone
                // data turn either off.
                worldScaleX = parent.worldScaleX * scaleX;
                worldScaleY = parent.worldScaleY * scaleY;
                worldRotation = parent.worldRotation + rotation;
            }
            else
            {
                worldX = flipX ? -x : x;
                worldY = flipY ? -y : y;
                worldScaleX = scaleX; worldScaleY = scaleY; worldRotation = rotation;
            }
            double radians = worldRotation * Math.PI / 180;
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            m00 = cos * worldScaleX; m10 = sin * worldScaleX; m01 = -sin * worldScaleY; m11 = cos * worldScaleY;
            if (flipX) { m00 = -m00; m01 = -m01; }
            if (flipY) { m10 = -m10; m11 = -m11; }
        }
        public override string ToString() { return data.name; }
    }

    public class Skeleton
    {
        public SkeletonData data;
        public List<Bone> bones = new List<Bone>();
        public Skin skin;
        public float r = 1, g = 1, b = 1, a = 1;
        public float time;
        public bool flipX, flipY;
        public float x, y;

        public Skeleton(SkeletonData data)
        {
            this.data = data ?? throw new ArgumentNullException("data");
            foreach (BoneData bd in data.bones) AddBone(bd);
            // The skin starts as the default skin here. In spine-csharp it starts null, and the
            // default skin serves only as a fallback for attachment look-ups.
            skin = data.defaultSkin;
            UpdateWorldTransform();
        }

        public SkeletonData Data { get { return data; } }
        public List<Bone> Bones { get { return bones; } }
        public Bone RootBone { get { return bones.Count == 0 ? null : bones[0]; } }
        public Skin Skin { get { return skin; } set { skin = value; } }
        public float R { get { return r; } set { r = value; } }
        public float G { get { return g; } set { g = value; } }
        public float B { get { return b; } set { b = value; } }
        public float A { get { return a; } set { a = value; } }
        public float Time { get { return time; } set { time = value; } }
        public bool FlipX { get { return flipX; } set { flipX = value; } }
        public bool FlipY { get { return flipY; } set { flipY = value; } }
        public float X { get { return x; } set { x = value; } }
        public float Y { get { return y; } set { y = value; } }

        Bone AddBone(BoneData bd)
        {
            Bone parent = bd.parent == null ? null : bones.FirstOrDefault(b => b.data == bd.parent);
            var bone = new Bone(bd, parent);
            bones.Add(bone);
            return bone;
        }

        public void UpdateWorldTransform() { foreach (Bone bone in bones) bone.UpdateWorldTransform(flipX, flipY); }
        /// <summary>
        /// This resets bones only; spine-csharp's version also resets slots, which this stub lacks.
        /// </summary>
        public void SetToSetupPose() { SetBonesToSetupPose(); }
        public void SetBonesToSetupPose() { foreach (Bone bone in bones) bone.SetToSetupPose(); }

        public Bone FindBone(string boneName)
        {
            if (boneName == null) throw new ArgumentNullException("boneName");
            Bone bone = bones.FirstOrDefault(x => x.data.name == boneName);
            if (bone != null) return bone;
            // A bone the data knows but the skeleton lacks is added here. spine-csharp's FindBone
            // only searches the existing bones and returns null.
            BoneData bd = data.FindBone(boneName);
            if (bd == null) return null;
            bone = AddBone(bd);
            bone.UpdateWorldTransform(flipX, flipY);
            return bone;
        }
        public int FindBoneIndex(string boneName) { Bone bone = FindBone(boneName); return bone == null ? -1 : bones.IndexOf(bone); }

        public void SetSkin(string skinName)
        {
            Skin found = data.FindSkin(skinName);
            if (found == null) throw new ArgumentException("Skin not found: " + skinName);
            SetSkin(found);
        }
        public void SetSkin(Skin newSkin) { skin = newSkin; }

        public void Update(float delta) { time += delta; }
    }
}
