using UnityEngine;

/// <summary>Counts whole seconds of game time once started, after a delay; stops while the game is paused.</summary>
public class Timer : MonoBehaviour
{
    private int delay;

    private bool running;

    private double time;

    /// <summary>The seconds that pass after StartTimer before the count begins.</summary>
    public void SetTimeDuration(int duration)
    {
        this.delay = duration;
    }

    public void StartTimer()
    {
        this.running = true;
    }

    public int GetElapsedTime()
    {
        return this.time > this.delay ? (int)(this.time - this.delay) : 0;
    }

    public void reset()
    {
        this.running = false;
        this.time = 0;
    }

    private void Update()
    {
        if (this.running)
        {
            this.time += Time.deltaTime;
        }
    }
}
