/*
 * Resizes a GUITexture's pixel inset by the screen scale when the object wakes. It also reports
 * the inset's centre as an offset in screen fractions.
 */
using UnityEngine;

public class GUITextureScaler : MonoBehaviour
{
    void Awake()
    {
        MyScreen.init();
        if (guiTexture != null)
        {
            //屏幕的缩放
            float x = guiTexture.pixelInset.x * MyScreen.screenScale.x;
            float y = guiTexture.pixelInset.y * MyScreen.screenScale.y;
            float w = guiTexture.pixelInset.width * MyScreen.screenScale.x;
            float h = guiTexture.pixelInset.height * MyScreen.screenScale.y;

            guiTexture.pixelInset = new Rect(x, y, w, h);
        }
    }

    /// <summary>
    /// The inset centre is divided by the screen size. For example, x 100 and width 200 on an
    /// 800-pixel screen gives (100 + 100) / 800 = 0.25.
    /// </summary>
    public Vector3 getCenterPos()
    {
        float _x = guiTexture.pixelInset.width * .5f + guiTexture.pixelInset.x;
        _x /= UnityEngine.Screen.width;
        float _y = guiTexture.pixelInset.height * .5f + guiTexture.pixelInset.y;
        _y /= UnityEngine.Screen.height;

        return transform.position + new Vector3(_x, _y, 0);
    }
}
