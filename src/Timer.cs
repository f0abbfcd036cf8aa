/*
 * Measures game time against Time.time from the moment Set is called, answering whether a duration
 * has passed and how far along it is. Before any Set call, startTime and duration are zero. While
 * disabled, IsTimeOut reports true and the progress getters report zero.
 */
using UnityEngine;

public class Timer
{
    
    private float duration;
    private float startTime;
    private bool enable = true;
    private bool  doOnce = true;
    
    public Timer()
    {  
    }
    
    public void Set(float dur)
    {
        duration = dur;
        startTime = Time.time;
        enable = true;
    }
    
    public void SetDoOnce(bool b)
    {
        doOnce = b;
    }

    public bool IsTimeOut()
    {    
        if(enable)
        {
            if((Time.time - startTime) > duration)
            {
                // Repeating mode restarts from now, so with duration 2 it returns true again about
                // 2 seconds later; with doOnce it keeps returning true.
                if(!doOnce)
                {
                    startTime = Time.time;
                }
                return true;
            }
            else
                return false;
        }
        else
            return true;
    }
    
    public float GetProgressPercent()
    {
        if(enable)
        {
            // Not clamped: 3 seconds into a 2-second duration gives 1.5.
            return (Time.time - startTime) / duration;
        }
        else
            return 0;
    }
    
    
    public float GetProgress()
    {
        if(enable)
        {
            return Time.time - startTime;
        }
        else
            return 0;
    }
    
    public float GetTimeLeft()
    {
        if(enable)
        {
            return duration - (Time.time - startTime);
        }
        else
            return 0;
    }
    
    public void Enable(bool b)
    {
        enable = b;
    }
    
    public void Add (float dur)
    {
        // Extends the current run without moving startTime.
        duration += dur;
    }
    
    public float Elapsed()
    {
        return (Time.time - startTime);
    }
    
    public float RemainingTime()
    {
        float RemainingTime = duration - (Time.time-startTime);
        if (RemainingTime< 0) {
            
            RemainingTime = 0;
            
        }
                return RemainingTime;
    }

}
