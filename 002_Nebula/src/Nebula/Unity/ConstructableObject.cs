/*
 * Swaps this mesh's material between a construction material and the one it had when enabled.
 * OnEnable must run before either swap method, because it caches the renderer.
 */
using UnityEngine;

namespace Nebula.Unity
{
    [RequireComponent(typeof(MeshRenderer))]
    [DisallowMultipleComponent]
	public class ConstructableObject:MonoBehaviour
	{
		private Material normalMaterial;
		public Material constructMaterial;
		MeshRenderer mRenderer;
		void OnEnable()
		{
			mRenderer = this.GetComponent<MeshRenderer>();
			normalMaterial = mRenderer.material;
		}

		public void SetUnderConstruct()
		{
			mRenderer.material = constructMaterial;
		}

		public void UnsetUnderConstruct()
		{
			mRenderer.material = normalMaterial;

		}
	}
}
