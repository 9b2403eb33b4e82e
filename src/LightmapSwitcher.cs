/*
 * Holds an inspector-assigned array of LightmapPack components; nothing here applies them.
 */
using UnityEngine;

public class LightmapSwitcher : MonoBehaviour
{
    public LightmapPack[] lightmapPacks;

    // Use this for initialization
    void Start()
    {

    }

    void setToLightmap(LightmapPack pack)
    {

    }


}
