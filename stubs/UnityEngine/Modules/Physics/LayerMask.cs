// Part of the Unity engine stand-in: LayerMask over the layer table (Unity's built-in layers, user layers 8..31 named "Layer<N>").
namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < builtIn.Length; i++)
            {
                if (builtIn[i] == layerName && layerName != "")
                {
                    return i;
                }
            }
            int n;
            if (layerName != null && layerName.StartsWith("Layer") && int.TryParse(layerName.Substring(5), out n) && n >= 8 && n < 32)
            {
                return n;
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
