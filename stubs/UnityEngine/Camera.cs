// Stand-in for the Unity engine: a camera that draws nothing but maps screen and world points with the real maths.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// This stub defaults to an orthographic camera with an orthographicSize of 1, unlike
        /// Unity, where a new Camera is perspective with an orthographicSize of 5.
        /// </summary>
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 1f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        /// <summary>The viewport, in parts of the screen.</summary>
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                foreach (Object o in EngineRuntime.FindObjects(typeof(Camera), true))
                    if (((Camera)o).enabled && ((Camera)o).gameObject.tag == "MainCamera") return (Camera)o;
                return null;
            }
        }

        public Rect pixelRect { get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } }
        public float aspect { get { Rect p = pixelRect; return p.height == 0 ? 1f : p.width / p.height; } }

        float HalfHeight(float distance) { return orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * Math.PI / 360.0); }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float h = HalfHeight(local.z);
            Rect p = pixelRect;
            float vx = h == 0 ? 0 : local.x / (h * aspect), vy = h == 0 ? 0 : local.y / h;
            return new Vector3(p.x + (vx + 1f) * 0.5f * p.width, p.y + (vy + 1f) * 0.5f * p.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Rect p = pixelRect;
            float h = HalfHeight(screen.z);
            float vx = p.width == 0 ? 0 : (screen.x - p.x) / p.width * 2f - 1f, vy = p.height == 0 ? 0 : (screen.y - p.y) / p.height * 2f - 1f;
            return transform.position + transform.rotation * new Vector3(vx * h * aspect, vy * h, screen.z);
        }

        public Ray ScreenPointToRay(Vector3 screen)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(screen.x, screen.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(screen.x, screen.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
    }
}
