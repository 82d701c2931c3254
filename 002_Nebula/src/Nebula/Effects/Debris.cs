/*
 * Scrolls a chain of debrisPrefab copies along world z and keeps it filled. It starts with five
 * pieces 20 units apart, moves every piece by debrisSpeed per second, destroys the front piece
 * once it passes z -30, and appends a new piece 20 units beyond the last one while the last is
 * below z 80. The list stays in z order with the front piece first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Nebula.Effects
{
public class Debris : MonoBehaviour {

    public GameObject debrisPrefab;
    /// <summary>
    /// A negative speed moves pieces toward lower z, which the -30 cut and the 80 refill depend on.
    /// </summary>
    public float debrisSpeed = -1.0f;

    List<GameObject> debrisInstances = new List<GameObject>();

	// Use this for initialization
	void Start () {

        for (int i = 0; i < 5; i++)
        {
            debrisInstances.Add(Instantiate(debrisPrefab, new Vector3(0, 0, 0 + i * 20), Quaternion.identity) as GameObject);
            debrisInstances[i].transform.SetParent(transform, true);
        }
	}
	
	// Update is called once per frame
	void Update () {
		foreach (GameObject go in debrisInstances)
        {
            go.transform.position += Vector3.forward * debrisSpeed * Time.deltaTime;
        }

        // At most one piece is removed and at most one added per frame.
        if (debrisInstances[0].transform.position.z < -30)
        {
            GameObject frontPiece = debrisInstances[0];
            debrisInstances.RemoveAt(0);
            Destroy(frontPiece);
            frontPiece = null;
        }

        GameObject lastPiece = debrisInstances[debrisInstances.Count-1];

        if (lastPiece.transform.position.z < 80)
        {
            debrisInstances.Add(Instantiate(debrisPrefab, new Vector3(0, 0, lastPiece.transform.position.z + 20), Quaternion.identity) as GameObject);
            debrisInstances[debrisInstances.Count - 1].transform.SetParent(transform, true);
        }
	}
}
}
