using UnityEngine;


/// <summary>
/// Reads back which lightmap and tiling/offset this object's renderer uses, for inspection.
/// </summary>
public class LightMapRender : MonoBehaviour {

    public int lightmapIndex;

    public Vector4 lightMapRect;

    public Texture lightmap;

    
    // Use this for initialization
    void Start()
    {
        lightmapIndex = renderer.lightmapIndex;
        lightMapRect = renderer.lightmapTilingOffset;

        // A renderer with no lightmap has an index outside the lightmaps array and keeps none.
        if (lightmapIndex >= 0 && lightmapIndex < LightmapSettings.lightmaps.Length)
            lightmap = LightmapSettings.lightmaps[lightmapIndex].lightmapFar;
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
