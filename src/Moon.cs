/*
 * Relays the end of the moon's circle and fall animations to MoonPlace as the MoonCircleEnd and
 * MoonFalled messages.
 */
using UnityEngine;

public class Moon : MonoBehaviour
{
    public void CircleEnd()
    {
        MoonPlace moon = FindObjectOfType(typeof(MoonPlace)) as MoonPlace;
        moon.SendMessage("MoonCircleEnd");
    }
    
    public void FallStoped()
    {
        MoonPlace moon = FindObjectOfType(typeof(MoonPlace)) as MoonPlace;
        moon.SendMessage("MoonFalled");
    }
}
