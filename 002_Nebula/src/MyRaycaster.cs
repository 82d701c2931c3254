/*
 * A MonoBehaviour whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MyRaycaster : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
