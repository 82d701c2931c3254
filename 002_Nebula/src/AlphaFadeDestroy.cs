/*
 * Lets other code destroy this component's GameObject at once through DestroyObject.
 */
using UnityEngine;

public class AlphaFadeDestroy : MonoBehaviour
{
	float startAlpha;
	float endAlpha;
	float normalizedTimer;

	Renderer cachedRenderer;
	 
	public void DestroyObject(float interval) {
		GameObject.Destroy(gameObject);
	}
}
