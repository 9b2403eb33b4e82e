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

        // Throws if the renderer has no lightmap, since lightmapIndex is then outside the
        // lightmaps array.
        lightmap = LightmapSettings.lightmaps[lightmapIndex].lightmapFar;
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
