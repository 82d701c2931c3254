/*
 * Component with only an empty constructor and no fields or behavior.
 */
using UnityEngine;

public class PartConeAngleSet : MonoBehaviour {
  
    
    
    

	public PartConeAngleSet()
	{
    


	}
}
