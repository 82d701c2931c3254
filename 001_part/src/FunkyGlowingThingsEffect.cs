/*
 * Defines a Unity component whose only method, Main, is empty and does nothing.
 */
using UnityEngine;

public class FunkyGlowingThingsEffect : MonoBehaviour
{
    public void Main()
    {
    }
}
