/*
 * Points an arrow at a target from the player's ship and removes the arrow once it is within 3000
 * units of the target or the target is gone. Init retargets an arrow already in the scene, or
 * creates one from a resource prefab under the player.
 */
using UnityEngine;
using Nebula.Mmo.Objects;

public class HelpArrow : MonoBehaviour
{
    Transform _target;

    public static void Init(Transform target)
    {
        HelpArrow helpArrow = GameObject.FindObjectOfType<HelpArrow>() ;
        if (helpArrow != null)
        {
            helpArrow.SetTarget(target);
        }else{
            // If no player is found, the new arrow gets no target and destroys itself on its first
            // Update.
            var helpSite = GameObject.Instantiate(Resources.Load("Prefabs/HelpArrow")) as GameObject;
            var player = GameObject.FindObjectOfType<MyPlayerSpaceObject>(); 
            if (player!=null)
            {
                helpSite.transform.parent = player.gameObject.transform;        
                helpSite.transform.localPosition = Vector3.zero;
                // Local scale works out to 500 on each axis.
                helpSite.transform.localScale = Vector3.one / 2 * 1000;
                helpArrow = helpSite.GetComponent<HelpArrow>();
                helpArrow.SetTarget(target);
            }
        }


    }

    public void SetTarget(Transform target)
    {
        _target = target;
    }

    void Update()
    {
        if (_target!=null){
            transform.LookAt(_target.position);
            if (Vector3.Distance(transform.position, _target.position)<3000f){
                Destroy(gameObject);
            }
        }else{
            Destroy(gameObject);
        }
    }
}
