/*
 * Switches a sprite or its hierarchy on or off each frame depending on whether it overlaps the 0
 * to 1 range in x and y. Start sizes the sprite relative to the screen or the render camera;
 * Update then toggles either the sprite's UIButton or the whole hierarchy.
 */
using UnityEngine;

public class UIHideOutSide : MonoBehaviour
{
    public Camera renderCamera;

    public GameObject mainChildTexture;

    private bool isTextureItSelf;

    private Vector2 relativeWidthHeight;

    /// <summary>
    /// Uses localScale as the size; for x position 1.2 with scale 0.2, 1.2 - 0.1 = 1.1 is above 1,
    /// so it is off screen.
    /// </summary>
    private bool isInScreen()
    {
        float halfWidth = mainChildTexture.transform.localScale.x * 0.5f;
        float halfHeight = mainChildTexture.transform.localScale.y * 0.5f;
        if (mainChildTexture.transform.position.x - halfWidth > 1f ||
            mainChildTexture.transform.position.y - halfHeight > 1f)
        {
            return false;
        }

        // The far edge adds the relative sprite size from Start, so an object whose left edge is
        // below 0 still counts while any of its width reaches past 0.
        if (mainChildTexture.transform.position.x + relativeWidthHeight.x + halfWidth < 0f ||
            mainChildTexture.transform.position.y + relativeWidthHeight.y + halfHeight < 0f)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Without an assigned child, or with the child set to this object, the object toggles its own
    /// UIButton instead of its hierarchy.
    /// </summary>
    private void Start()
    {
        if (mainChildTexture == null || mainChildTexture == base.gameObject)
        {
            mainChildTexture = base.gameObject;
            isTextureItSelf = true;
        }

        if (mainChildTexture == null)
        {
            if (GameController.isLogWarning)
            {
                Debug.LogError("add guitexture to " + base.name);
            }
        }
        else
        {
            if (mainChildTexture.GetComponent<UISprite>().width < 0f ||
                mainChildTexture.GetComponent<UISprite>().height < 0f)
            {
                if (GameController.isLogWarning)
                {
                    Debug.LogWarning(mainChildTexture.name + "'s  pixelInset.width or height could't < 0");
                }
            }

            // Pixel size is made relative: a sprite 200 wide on an 800 pixel screen gives 0.25.
            if (renderCamera == null)
            {
                relativeWidthHeight = new Vector2(mainChildTexture.GetComponent<UISprite>().width / (float)Screen.width,
                    mainChildTexture.GetComponent<UISprite>().height / (float)Screen.height);
            }
            else
            {
                relativeWidthHeight = new Vector2(mainChildTexture.GetComponent<UISprite>().width / renderCamera.pixelWidth,
                    mainChildTexture.GetComponent<UISprite>().height / renderCamera.pixelHeight);
            }
        }
    }

    private void Update()
    {
        if (isInScreen())
        {
            if (isTextureItSelf)
            {
                if (!mainChildTexture.GetComponent<UIButton>().isEnabled)
                {
                    mainChildTexture.GetComponent<UIButton>().isEnabled = true;
                }
            }
            else if (!mainChildTexture.gameObject.active)
            {
                // Reactivates the whole hierarchy, this object included, once the child comes back
                // on screen.
                base.gameObject.SetActiveRecursively(true);
            }
        }
        else if (isTextureItSelf)
        {
            if (mainChildTexture.GetComponent<UIButton>().isEnabled)
            {
                mainChildTexture.GetComponent<UIButton>().isEnabled = false;
            }
        }
        else if (mainChildTexture.gameObject.active)
        {
            // Deactivates all descendants, then reactivates this object so Update keeps running
            // and can bring them back later.
            base.gameObject.SetActiveRecursively(false);
            base.gameObject.active = true;
        }
    }
}
