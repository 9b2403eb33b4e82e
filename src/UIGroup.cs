using UnityEngine;

/// <summary>
/// Forwards animation start and end to every UIWidgets underneath, including inactive ones.
/// </summary>
public class UIGroup : MonoBehaviour
{
    public UIWidgets[] allWidgets;

    private void Awake()
    {
        // Collected once in Awake, so widgets added later are not included.
        this.allWidgets = base.GetComponentsInChildren<UIWidgets>(true);
    }

    public void onEndAnim()
    {
        UIWidgets[] array = this.allWidgets;
        foreach (UIWidgets uIWidgets in array)
        {
            uIWidgets.onEndAnim();
        }
    }

    public void onStartAnim()
    {
        UIWidgets[] array = this.allWidgets;
        foreach (UIWidgets uIWidgets in array)
        {
            uIWidgets.onStartAnim();
        }
    }
}
