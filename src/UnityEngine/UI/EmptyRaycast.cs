/*
 * Clears its mesh, drawing nothing while remaining a raycastable Graphic.
 */
namespace UnityEngine.UI {

	public class EmptyRaycast : Graphic {

		protected EmptyRaycast()
		{
			useLegacyMeshGeneration = false;
		}
		
		protected override void OnPopulateMesh(VertexHelper vh) {
			vh.Clear();
		}
	}
}
