// Stand-in for the Unity engine's Camera: a view whose projection maps world, viewport and screen points; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public sealed class Camera : Behaviour
    {
        float? _aspect;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public RenderTexture targetTexture { get; set; }
        public bool useOcclusionCulling { get; set; } = true;
        public float aspect { get { return _aspect ?? (pixelHeight == 0 ? 1f : pixelWidth / pixelHeight); } set { _aspect = value; } }
        public void ResetAspect() { _aspect = null; }
        /// <summary>The viewport rectangle, in parts of the screen (0..1).</summary>
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }
        public float pixelWidth { get { return pixelRect.width; } }
        public float pixelHeight { get { return pixelRect.height; } }

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }
        public static Camera current { get; internal set; }
        /// <summary>The enabled cameras on active objects, in the order of their depth.</summary>
        public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>().Where(c => c.enabled).OrderBy(c => c.depth).ToArray(); } }
        public static int allCamerasCount { get { return allCameras.Length; } }

        // The half height of the view at a distance along the camera's forward axis.
        float HalfHeight(float distance) { return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeight(v.z);
            var local = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(local.z);
            if (h == 0 || aspect == 0) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / (2f * h * aspect) + 0.5f, local.y / (2f * h) + 0.5f, local.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 s)
        {
            Rect r = pixelRect;
            return new Vector3(r.width == 0 ? 0 : (s.x - r.x) / r.width, r.height == 0 ? 0 : (s.y - r.y) / r.height, s.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 v)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            if (orthographic) return new Ray(near, transform.forward);
            // A perspective ray starts at the camera's position here, while in Unity it starts on
            // the near clip plane; the direction is the same, so only the origin differs, and with
            // it any distance measured along the ray.
            return new Ray(transform.position, near - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
        /// <summary>
        /// Empty here, so nothing is drawn, whereas Unity's Render draws the camera's view at once.
        /// </summary>
        public void Render() { }
    }
}
