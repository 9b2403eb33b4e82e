/*
 * Collects every UIWidgets below this object, inactive ones included, and forwards start and end
 * animation calls to each.
 */
using UnityEngine;

public class UIGroup : MonoBehaviour
{
    public UIWidgets[] allWidgets;

    private void Awake()
    {
        this.allWidgets = base.GetComponentsInChildren<UIWidgets>(true);
    }

    public void onEndAnim()
    {
        foreach (UIWidgets widget in this.allWidgets)
        {
            widget.onEndAnim();
        }
    }

    public void onStartAnim()
    {
        foreach (UIWidgets widget in this.allWidgets)
        {
            widget.onStartAnim();
        }
    }
}
