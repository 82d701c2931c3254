/*
 * Component whose constructor, Start and Update contain no code.
 */
using UnityEngine;


public class NebulaBulletController : MonoBehaviour {

	public NebulaBulletController()
	{
	}	
	
	void Start ()
	{
	
	}

    void Update()
    {

    }
}
