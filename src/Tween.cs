/*
 * Animates a value from 0 to 1 over time seconds and passes it to ApplyAction each frame, where
 * subclasses such as ColorChanger turn it into an effect. Update calls Change until the value
 * passes its end. Complete then clamps it, applies the final value, fires CompleteAction and lets
 * Loop stop, restart after waitTime, or flip direction. isUpdate gates all progress and is set by
 * TweenStart, Reset and Reverse.
 */
using UnityEngine;
using System;

public class Tween : MonoBehaviour
{
    public enum LoopType
    {
        None,
        Loop,
        Pingpong
    }

    public float time = 1f;
    public LoopType loopType;
    public bool isAutoStart = true;
    public float waitTime = 0.0f;
    /// <summary>
    /// When set, elapsed time comes from realtimeSinceStartup, so the tween keeps running while
    /// Time.timeScale is 0.
    /// </summary>
    public bool isRealTime = false;

    public Action<float> ApplyAction;
    public Action CompleteAction;

    float runningTime = 0;
    float lastRealTime = 0;
    float percentage = 0;

    bool isStart = false;

    public virtual void Start()
    {
        if (isAutoStart)
        {
            TweenStart();
        }
    }
    
    bool isUpdate = false;
    bool isReverse = false;
    bool isComplete = false;

    void Update()
    {
        if (isUpdate)
        {
            if (!isReverse)
            {
                if (percentage < 1f)
                {
                    Change();
                }
                else
                {
                    Complete();
                }
            }
            else
            {
                if (percentage > 0)
                {
                    Change();
                }
                else
                {
                    Complete();
                }
            }
        }
    }

    /// <summary>
    /// Example: time 2 and runningTime 0.5 give 0.25 forward or 0.75 in reverse. In real-time mode
    /// only the gap since lastRealTime is added, which is why the start methods refresh
    /// lastRealTime; otherwise the first frame would add all the time since the last sample.
    /// </summary>
    void UpdatePercentage()
    {
        if (isRealTime)
        {
            runningTime += Time.realtimeSinceStartup - lastRealTime;
            lastRealTime = Time.realtimeSinceStartup;
        }
        else
        {
            runningTime += Time.deltaTime;
        }
        
        if (isReverse)
        {
            percentage = 1f - (runningTime / time);
        }
        else
        {
            percentage = runningTime / time;
        }
    }

    void Apply()
    {
        if (ApplyAction != null)
        {
            ApplyAction(percentage);
        }
    }

    void Change()
    {
        if (!isStart)
        {
            isStart = true;
        }

        Apply();
        
        UpdatePercentage();
    }

    /// <summary>
    /// Clamping keeps overshoot such as 1.03 from reaching ApplyAction. The value is then snapped
    /// to exactly 0 or 1.
    /// </summary>
    void Complete()
    {
        percentage = Mathf.Clamp01(percentage);
        Apply();

        isUpdate = false;
        isComplete = true;

        if (percentage > 0.5f)
        {
            percentage = 1f;
        }
        else
        {
            percentage = 0f;
        }

        if (CompleteAction != null)
        {
            CompleteAction();
        }

        Loop();
    }

    void Loop()
    {
        switch(loopType)
        {
            case LoopType.None:
                isUpdate = false;
                break;
            case LoopType.Loop:
                percentage = 0;
                runningTime = 0;
                Apply();

                Invoke("TweenStart", waitTime);

                isComplete = false;
                break;
            // The backward leg starts at once, while the forward leg waits waitTime, so the pause
            // falls at the start value.
            case LoopType.Pingpong:
                isReverse = !isReverse;

                runningTime = 0;

                if (!isReverse)
                {
                    Invoke("TweenStart", waitTime);
                }
                else
                {
                    TweenStart();
                }

                isComplete = false;
                break;
        }
    }

    public void TweenStart()
    {
        lastRealTime = Time.realtimeSinceStartup;
        isUpdate = true;
    }

    /// <summary>
    /// runningTime is kept, so TweenStart resumes from the same point without counting paused real
    /// time.
    /// </summary>
    public void TweenPause()
    {
        isUpdate = false;
    }

    /// <summary>
    /// Without force this does nothing until Change has run at least once, for example when
    /// ColorChanger's first OnEnable comes before Start.
    /// </summary>
    public void Reset(bool force = false)
    {
        if (isStart || force)
        {
            if (!isStart)
            {
                isStart = true;
            }

            percentage = 0;
            runningTime = 0;
            lastRealTime = Time.realtimeSinceStartup;

            Apply();

            isUpdate = true;
            isComplete = false;
            isReverse = false;
        }
    }

    public void Reverse()
    {
        isReverse = true;
        runningTime = 0;
        lastRealTime = Time.realtimeSinceStartup;

        Apply();

        isComplete = false;

        if (!isUpdate)
        {
            isUpdate = true;
        }
        
    }

    /// <summary>
    /// Looping and ping-pong tweens never report completion.
    /// </summary>
    public bool IsComplete()
    {
        if (loopType != LoopType.None)
        {
            return false;
        }

        return isComplete;
    }
}
