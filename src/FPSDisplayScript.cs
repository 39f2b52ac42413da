using UnityEngine;

public class FPSDisplayScript : MonoBehaviour
{
    private float timeA;
    public int fps;
    public int lastFPS;
	public GUIStyle textStyle;

    void Start()
    {
        timeA = Time.time;
		// Keeps the counter alive across scene loads; Time.time goes on counting through them.
		DontDestroyOnLoad(this); 
    }

    void Update()
    {
        // Counts frames in windows of just over a second. The +1 counts the frame that closes the
        // window; fps is reset after lastFPS is copied.
        if (Time.time - timeA <= 1)
        {
            fps++;
        }
        else
        {
            lastFPS = fps + 1;
            timeA = Time.time;
            fps = 0;
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(450, 5, 30, 30), "" + lastFPS, textStyle);
    }
}
