/*
 * Reports readiness at a fixed period: isReady adds each frame's delta and returns true once the
 * sum reaches timePeriod, then starts counting from zero again.
 */
using UnityEngine;

/// <summary>
/// 按固定时间间隔触发
/// </summary>
public class Regulator {

    private float timePeriod;
    private float timePeriodInverse;
    private float timeStep;

    public Regulator()
    {
        timePeriod = 1.0f;
        timePeriodInverse = 1.0f;
        timeStep = 0.0f;
    }

    public Regulator(float timePeriod)
    {
        this.timePeriod = timePeriod;
        timePeriodInverse = 1.0f / timePeriod;
        timeStep = 0.0f;
    }

    public void forceReady()
    {
        // Pushes the count past the period, so the next isReady call with a non-negative delta
        // returns true.
        timeStep = timePeriod + 1.0f;
    }

    public float getNormalizedTime()
    {
        // Elapsed fraction of the period, e.g. 0.25 s of 1.0 s gives 0.25.
        return timeStep * timePeriodInverse;
    }

    public float getTime()
    {
        return timeStep;
    }

    public bool isReady(float deltaTime)
    {
        timeStep += deltaTime;

        if (timeStep < timePeriod)
        {
            return false;
        }

        // Overshoot is dropped: with period 1.0 and steps of 0.6, it fires at 1.2 and restarts at
        // 0, not 0.2.
        timeStep = 0.0f;
        return true;
    }

    public void reset()
    {
        timeStep = 0.0f;
    }

    public void setTimePeriod(float timePeriod)
    {
        this.timePeriod = timePeriod;
        timePeriodInverse = 1.0f / timePeriod;
    }
}
