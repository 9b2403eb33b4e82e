/*
 * While enabled, the skinned mesh's material is replaced by a per-object copy that uses
 * granuleShader with granuleTexture as the mask, and that copy's alpha is faded every frame. On
 * disable, the original shared material is put back and the copy is destroyed.
 */
using UnityEngine;

public class GranuleHide : MonoBehaviour
{
    public Shader granuleShader;
    public Texture granuleTexture;
    Texture mainTexture;
    Renderer render;

    Material mat;
    Shader originShader;
    Material orginMat;

    void Awake()
    {
        // The original shared material, its shader and its main texture are captured once in
        // Awake, so every enable starts from the same source.
        render = GetComponent<SkinnedMeshRenderer>();
        mainTexture = render.sharedMaterial.mainTexture;

        originShader = render.sharedMaterial.shader;
        orginMat = render.sharedMaterial;
    }

    void OnDisable()
    {
        resetShader();
    }

    void OnEnable()
    {
        setGranuleShader();
    }

    public void resetShader()
    {
        if (render != null)
        {  
            mat.color = orginMat.color;           
            render.sharedMaterial = orginMat;
            // The copy made by render.material is destroyed here, so the next enable creates a
            // fresh copy at the original alpha.
            Destroy(mat);
        }
    }

    public void setGranuleShader()
    {
        mat = render.material;
        mat.shader = granuleShader;
        mat.mainTexture = mainTexture;
        mat.SetTexture("_MaskTex", granuleTexture);
    }

    void Update()
    {
        // Alpha drops by each frame's deltaTime, about 1 per second; from alpha 1 with 0.02 s
        // frames it takes 50 frames. The check stops the fade after the first value below zero.
        if (mat.color.a >= 0)
        {
            mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, mat.color.a - Time.deltaTime);
        }
    }
}
