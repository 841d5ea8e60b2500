// Stand-in for the Unity engine: render assets and components that keep their values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        /// <summary>Joins the meshes' vertices, each moved by its transform matrix.</summary>
        public void CombineMeshes(CombineInstance[] combine)
        {
            List<Vector3> all = new List<Vector3>();
            foreach (CombineInstance c in combine)
                if (c.mesh != null) foreach (Vector3 v in c.mesh.vertices) all.Add(c.transform.MultiplyPoint3x4(v));
            vertices = all.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class MeshFilter : Component
    {
        Mesh mMesh, mSharedMesh;

        public Mesh sharedMesh { get { return mSharedMesh; } set { mSharedMesh = value; } }
        public Mesh mesh { get { return mMesh ?? (mMesh = mSharedMesh != null ? (Mesh)Object.Instantiate(mSharedMesh) : new Mesh()); } set { mMesh = value; mSharedMesh = value; } }
    }
}
