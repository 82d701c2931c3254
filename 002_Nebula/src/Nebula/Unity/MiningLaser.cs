/*
 * Draws a two-point line between given ends. On each UpdateEnds call, it steps the red channel of
 * the material's _TintColor by 0.05 and reverses direction at 0 or 1, so the red pulses back and
 * forth.
 */
using UnityEngine;

namespace Nebula.Unity {
	public class MiningLaser : MonoBehaviour {

		public LineRenderer lineRenderers;

		private Material lineMaterial;

		private Color lineColor;

		/// <summary>
		/// Red change per UpdateEnds call; its sign flips at the 0 and 1 bounds.
		/// </summary>
		private float colorVel = 0.05f;

		public void UpdateEnds(Vector3 start, Vector3 end) {
			if (lineRenderers != null) {
				lineRenderers.SetPosition(0, start);
				lineRenderers.SetPosition(1, end);
				if (lineMaterial == null) {
					// Runs on the first call only: caches the renderer's material and reads its
					// starting tint.
					lineMaterial = lineRenderers.material;
					if (lineMaterial.HasProperty("_TintColor")) {
						lineColor = lineMaterial.GetColor("_TintColor");
					}
					// These set the opposite of the wanted direction because the bound check below
					// flips it on the same call. For example, r = 1 gets +0.05 here and becomes
					// -0.05 after the flip, so red starts falling.
					if (lineColor.r >= 1.0f) {
						colorVel = 0.05f;
					}
					if (lineColor.r <= 0.0f) {
						colorVel = -0.05f;
					}
				}
				if (lineColor.r >= 1.0f || lineColor.r <= 0.0f) {
					colorVel *= -1.0f;
				}
				if (lineMaterial.HasProperty("_TintColor")) {
					// The tint is written before the step, so the material shows the previous
					// value and the stepped red appears on the next call.
					lineMaterial.SetColor("_TintColor", lineColor);
					this.lineColor = new Color(lineColor.r = lineColor.r + colorVel, lineColor.g, lineColor.b, lineColor.a);
				}
			}
		}
	}
}
