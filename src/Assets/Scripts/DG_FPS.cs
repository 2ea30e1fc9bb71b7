using UnityEngine;

// Frames per second, averaged over updateInterval seconds of real time.
public class DG_FPS : MonoBehaviour
{
    public float fps;
    public float updateInterval = 0.5f;

    private int frames;
    private float timePassed;

    void Update()
    {
        frames++;
        timePassed += Time.unscaledDeltaTime;
        if (timePassed >= updateInterval)
        {
            fps = frames / timePassed;
            frames = 0;
            timePassed = 0;
        }
    }
}
