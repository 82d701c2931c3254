/*
 * Attaches an empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class Dummy : MonoBehaviour {
	private void Start() {
	}

	private void Update() {
	}
}
