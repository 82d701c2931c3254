/*
 * Stores two inspector values, index and toFixedContainer; its Start and Update do nothing.
 */
using UnityEngine;

public class ChangeParentToRightHud : MonoBehaviour
{
    public int index;

    public bool toFixedContainer;

	void Start ()
    {
        
    }
	
	void Update ()
    {

    }
}
