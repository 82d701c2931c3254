/*
 * Points the effect settings at the given transform's game object, then starts the projectile. A
 * null target throws before the projectile starts.
 */
using UnityEngine;

public class LaserGravityWave : MonoBehaviour {

    public EffectSettings effectSettings;
    public ProjectileCollisionBehaviour projectile;

    public void StartEffect(Transform target)
    {
        effectSettings.Target = target.gameObject;
        projectile.StartProjectile();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
