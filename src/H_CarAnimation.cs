/*
 * Plays the car's catch and little-shake clips on one Animation component, cross-fading over 0.1
 * s, and remembers the clip started last. isCurrentPlaying reports whether that clip is still
 * running and forgets it once it stops, so later calls return false without asking the component.
 */
using UnityEngine;

public class H_CarAnimation : MonoBehaviour
{
    private const float CROSS_FADE_TIME = 0.1f;

    public string catchLeftName;
    public string catchRightName;

    public string leftLittleShakeName;
    public string rightLittleShakeName;

    public Animation animationHolder;

    public string currentAnim;

    void Awake()
    {
        currentAnim = null;
    }

    /// <summary>
    /// A null currentAnim, as after Awake, means nothing is playing to report.
    /// </summary>
    public bool isCurrentPlaying()
    {
        if (currentAnim != null)
        {
            if (animationHolder.IsPlaying(currentAnim))
            {
                return true;
            }
            else
            {
                currentAnim = null;
            }
        }

        return false;;
    }

    public void littleShake(bool isLeft)
    {
        if (isLeft)
        {
            currentAnim = leftLittleShakeName;
        }
        else
        {
            currentAnim = rightLittleShakeName;
        }

        animationHolder.CrossFade(currentAnim, CROSS_FADE_TIME);
    }

    public void zombieCatch(bool isLeft)
    {
        if (isLeft)
        {
            currentAnim = catchLeftName;
        }
        else
        {
            currentAnim = catchRightName;
        }

        animationHolder.CrossFade(currentAnim, CROSS_FADE_TIME);
    }

}
