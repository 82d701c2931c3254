/*
 * Spawns two copies of a portal effect prefab from Resources, one at each position, and links each
 * copy's target to the other. On Start each copy turns to face its partner and is destroyed after
 * two seconds. If the prefab fails to load, only a log line results.
 */
using UnityEngine;

public class JumpGate : MonoBehaviour {

    public Transform  target;

    public static void Init(Vector3 startPos, Vector3 EndPos)
    {
        GameObject gmObject = Resources.Load("Prefabs/Effects/SkillsEffects/JumpGate")as GameObject;
        if (gmObject != null)
        {
            GameObject portalStart = Instantiate(gmObject);
            portalStart.transform.position = startPos;

            GameObject portalEnd = Instantiate(gmObject);
            portalEnd.transform.position = EndPos;

            portalStart.GetComponent<JumpGate>().target = portalEnd.transform;
            portalEnd.GetComponent<JumpGate>().target = portalStart.transform;
        }
        else
        {
            Debug.Log("game object not found");
        }
    }

    void Start () {
       transform.LookAt(target);
        Destroy(gameObject, 2);
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
