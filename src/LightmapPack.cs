/*
 * Stores one set of lightmaps along with each listed renderer's lightmap index and tiling offset,
 * and can apply that set to the scene. getCurrentLightmapData copies the far textures from the
 * current LightmapSettings and reads the index and offset of every renderer in renders.
 * setToThisLightmap rebuilds LightmapSettings.lightmaps from the stored textures and writes each
 * index and offset back. It therefore needs that capture, or filled arrays, first.
 */
using UnityEngine;

public class LightmapPack : MonoBehaviour
{
    public Texture2D[] lightmaps;

    public Renderer[] renders;


    public int[] renderLightmapIndexList;

    public Vector4[] renderLightmapRects;


    public bool willGetCurrentData;
    public void getCurrentLightmapData()
    {
        lightmaps = new Texture2D[LightmapSettings.lightmaps.Length];
        for (int i = 0; i < lightmaps.Length; ++i)
        {
            lightmaps[i] = LightmapSettings.lightmaps[i].lightmapFar;
        }

        renderLightmapIndexList = new int[renders.Length];
        for (int i = 0; i < renderLightmapIndexList.Length; ++i)
        {
            renderLightmapIndexList[i] = renders[i].lightmapIndex;
        }

        renderLightmapRects = new Vector4[renders.Length];
        for (int i = 0; i < renderLightmapRects.Length; ++i)
        {
            renderLightmapRects[i] = renders[i].lightmapTilingOffset;
        }
    }

    public void setToThisLightmap()
    {
        // The index list must match renders in length, which shows that data was captured for this
        // renderer set.
        if (renderLightmapIndexList.Length != renders.Length)
        {
            Debug.LogError("hasn't get lightmap data");
            return;
        }

        if (lightmaps == null || lightmaps.Length == 0 || lightmaps[0] == null)
        {
            Debug.LogError("lightmaps is invalid");
            return;
        }

        // Only far textures are stored, so the new entries carry no near lightmap.
        LightmapData[] data = new LightmapData[lightmaps.Length];
        for (int i = 0; i < data.Length; ++i)
        {
            data[i] = new LightmapData();
            data[i].lightmapFar = lightmaps[i];
        }
        LightmapSettings.lightmaps = data;

        for (int i = 0; i < renderLightmapIndexList.Length; ++i)
        {
            renders[i].lightmapIndex = renderLightmapIndexList[i];
        }

        for (int i = 0; i < renderLightmapRects.Length; ++i)
        {
            renders[i].lightmapTilingOffset = renderLightmapRects[i];
        }
    }
}
