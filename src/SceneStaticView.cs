/*
 * On HIGH quality only, Start puts one copy of prefab at the local origin of each posList anchor
 * and records the copies in ojs.
 */
using UnityEngine;

public class SceneStaticView : MonoBehaviour {


    public GameObject prefab;

    public Transform[] posList;

    public GameObject[] ojs;
	void Start () {

        if (GameQuality.qualityLevel == QualityLevel.HIGH)
        {
            ojs = new GameObject[posList.Length];

            for (int i = 0; i < ojs.Length; i++)
            {
                GameObject tmp = Instantiate(prefab) as GameObject;
                ojs[i] = tmp;
                // Parenting first and then zeroing localPosition places each copy exactly on its
                // anchor.
                tmp.transform.parent = posList[i];
                tmp.transform.localPosition = Vector3.zero;
                
            }
        }
	}
	
	void Update () {
	
	}
}
