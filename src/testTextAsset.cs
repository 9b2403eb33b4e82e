/*
 * At Start, appends a run of letters to s through a ref parameter; splitLines breaks text on '\n'
 * only, leaving any '\r' in place.
 */
using UnityEngine;

public class testTextAsset : MonoBehaviour {
	public TextAsset textAsset;
	public string[] lines;
	public string s;

	public string[] splitLines(string text)
	{
		return text.Split (new char[]{'\n'});
	}
	void Start () {
	    tStr( ref s);
	}

    public void tStr(ref string ss)
    {
        ss += "aaaaaaaaaaaaaaaa";
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
