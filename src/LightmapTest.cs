using UnityEngine;

/// <summary>
/// Shows the scene lightmap settings in the inspector; ticking setNullScaleTex clears every near
/// lightmap.
/// </summary>
public class LightmapTest : MonoBehaviour {

    [System.NonSerialized]
    public LightmapData[] lmpDatas;

    public Texture2D[] lightMapTexs;

    public Texture2D[] lightMapScaleTexs;//缩略图

    public LightmapsMode mode;

    public ColorSpace colorSpace;

    public bool setNullScaleTex;
	// Use this for initialization
	void Start () {
        lmpDatas = LightmapSettings.lightmaps;
        lightMapTexs = new Texture2D[lmpDatas.Length];
        lightMapScaleTexs = new Texture2D[lmpDatas.Length];
        for (int i = 0; i < lightMapTexs.Length; ++i)
        {
            lightMapTexs[i] = lmpDatas[i].lightmapFar;
            lightMapScaleTexs[i] = lmpDatas[i].lightmapNear;
        }

        mode = LightmapSettings.lightmapsMode;

        colorSpace = LightmapSettings.bakedColorSpace;
	}
	
	// Update is called once per frame
	void Update () {
        if ( setNullScaleTex)
        {
            setNullScaleTex = false;
            for (int i = 0; i < lmpDatas.Length; ++i )
            {
                // Changes the array returned by the getter; it is assigned back below, so the
                // lightmaps actually in use change too.
                lmpDatas[i].lightmapNear = null;

                lightMapScaleTexs[i] = lmpDatas[i].lightmapNear;
            }
            LightmapSettings.lightmaps = lmpDatas;
            
        }
	}
}
