/*
 * Fades the Light on the same GameObject: Start caches it and, when flashFlg is set, keeps it off
 * for flashTimer seconds; Update then lowers intensity by lighting per second.
 */
using UnityEngine;
using System.Collections;

public class Lighting : MonoBehaviour
{
    public float lighting=1;
    public Light lightPower;
    public bool flashFlg=false;
    public float flashTimer=0.3f;

    public IEnumerator Start()
    {
        lightPower=GetComponent<Light>();
        if(flashFlg)
        {
            lightPower.enabled=false;
            yield return new WaitForSeconds(flashTimer);
            lightPower.enabled=true;
        }
    }

    public void Update()
    {
        // With lighting 1, an intensity of 1 reaches zero after about one second, whatever the
        // frame rate.
        if(lightPower.intensity>0 && lightPower.enabled)lightPower.intensity -= lighting*Time.deltaTime;
    }

    public void Main()
    {
    }
}
