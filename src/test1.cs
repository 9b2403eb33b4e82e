using UnityEngine;

public class test1 : UIBase {
    public GameObject btn;
    public GameObject targer;
	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        // Each press hides targer; the handler is added on every enable.
        UIBase.AddBtnDelegateEvent(btn, event_);
    }
    public void event_(GameObject obj)
    {
        targer.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
