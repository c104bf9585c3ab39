// Part of the Unity engine stand-in: UnityEngine.UI graphics (Graphic, Text, Image, RawImage) as plain holders.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Mesh builder handed to OnPopulateMesh; the stand-in draws nothing, so it holds no vertices.</summary>
    public class VertexHelper
    {
        public void Clear()
        {
        }
    }

    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        protected bool useLegacyMeshGeneration { get; set; } = true;

        protected Graphic()
        {
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }

        /// <summary>Kept within 0..1 as Unity does.</summary>
        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public int constraintCount { get; set; } = 2;
    }
}
