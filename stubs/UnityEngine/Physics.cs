// Stand-in for the Unity engine: colliders that keep their values, and named layers.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public struct LayerMask
    {
        static readonly List<string> sNames = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public int value { get; set; }

        /// <summary>The built-in layers, then each project layer numbered from 8 in the order it is first named.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = sNames.IndexOf(layerName);
            if (i >= 0) return i;
            if (sNames.Count >= 32) return -1;
            sNames.Add(layerName);
            return sNames.Count - 1;
        }

        public static string LayerToName(int layer) { return layer >= 0 && layer < sNames.Count ? sNames[layer] : ""; }

        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }
}
