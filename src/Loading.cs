/*
 * On scene start it frees unused assets and collects garbage. It sets the next level to 1 only on
 * the first load of the process. It then starts loading the next scene and shows a random tip
 * after a title prefix.
 */
using UnityEngine;
using System;

public class Loading : MonoBehaviour {

    public UILabel txtTip;
    // Use this for initialization
    private static bool firstLoading = true;
    void Start () {
        Resources.UnloadUnusedAssets();
        GC.Collect();
        if (firstLoading)
        {
            firstLoading = false;
            GameController.nextLevel = 1;
        }

        GameController.loadingSceneToNextScene();

        Platform.hideFeatureView();
      
        int loadingtips_len = GameTextDes.Instance.loading_tips.Length;
        if (loadingtips_len > 0)
            txtTip.text = GameTextDes.Instance.text_tile_tip + GameTextDes.Instance.loading_tips[UnityEngine.Random.Range(0, loadingtips_len)];


    }

	// Update is called once per frame
	void Update () {

	}

}
