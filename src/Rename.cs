/*
 * Runs the name-entry dialog. When the dialog is enabled, the input is filled with a random name
 * from EndlessModeControl. OK checks the trimmed text; a valid name is stored in PlayerPrefs under
 * GameData.SELF_NAME, the UI switches to ranking, and the dialog hides. Any rejection shows a tip
 * and refills the input with a fresh random name; cancel only hides the dialog. Awake wires the
 * three buttons and OnDestroy removes the same handlers.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Text;

public class Rename : MonoBehaviour {
    public GameObject  btnok,btcancel,btrefresh;
    UIInput inputName;
    GameObject nameself;
    public GameObject TipMsg;

    public string str1 = "名称长度不能超过12个字符或6个汉字";
    public string str2 = "请输入合法的名称,字母、数字、下划线或汉字";

    void Awake()
    {
        UIBase.AddBtnDelegateEvent(btnok, new UIEventListener.VoidDelegate(btnok_event));
        UIBase.AddBtnDelegateEvent(btcancel, new UIEventListener.VoidDelegate(btcancle_event));
        UIBase.AddBtnDelegateEvent(btrefresh, new UIEventListener.VoidDelegate(btrefresh_event));
        // The input field must be a direct child named "InputName".
        inputName = transform.FindChild("InputName").GetComponent<UIInput>();
        nameself = transform.gameObject;
    }

    void OnDestroy()
    {
        UIBase.RemoveBtnDelegateEvent(btnok, new UIEventListener.VoidDelegate(btnok_event));
        UIBase.RemoveBtnDelegateEvent(btcancel, new UIEventListener.VoidDelegate(btcancle_event));
        UIBase.RemoveBtnDelegateEvent(btrefresh, new UIEventListener.VoidDelegate(btrefresh_event));
    }

    void OnEnable()
    {
        inputName.value = EndlessModeControl.GetRandomNames(1)[0].Name;
    }

    void btnok_event(GameObject btn)
    {
        string tmpstr = inputName.value.Trim();

        if (string.IsNullOrEmpty(tmpstr))
        {
            // An empty or blank name gets a new random suggestion without showing a tip.
            btrefresh_event(null);
            return;
        }

        // A CJK character counts as two, so the name holds at most 12 characters or 6 CJK ones.
        if (tmpstr.Length + Regex.Matches(tmpstr, "[\u4e00-\u9fa5]").Count > 12)
        {
            ShowTip(str1);
            btrefresh_event(null);
        }
        else
        {
            // The filter is initialised before each check. A name is refused if the filtered text
            // contains '*' or CheckName fails.
            FilterText.InitFilter();
            if (!FilterText.FilterData(tmpstr).Contains("*") && CheckName(tmpstr))
            {
                PlayerPrefs.SetString(GameData.SELF_NAME, tmpstr);
                MonoInstance<UISwitcher>.instance.changeUI(UIRanking.instance);
                gameObject.SetActive(false);
            }
            else
            {
                ShowTip(str2);
                btrefresh_event(null);
            }
        }
    }

    void btcancle_event(GameObject btn)
    {
        gameObject.SetActive(false);
    }

    void btrefresh_event(GameObject btn)
    {
        inputName.value = EndlessModeControl.GetRandomNames(1)[0].Name;
    }

    public void ShowTip(string str)
    {
        // The tip text goes into the label at "Anim/label" under TipMsg before TipMsg is shown.
        TipMsg.transform.FindChild("Anim/label").GetComponent<UILabel>().text = str;
        TipMsg.SetActive(true);
    }

    private bool CheckName(string name)
    {
        // Trim only removed outer spaces, so inner ones are caught here.
        if (name.Contains(" "))
        {
            return false;
        }
        // The pattern is anchored, so the whole name must be 2–12 letters, digits, underscores or
        // CJK characters.
        Regex regex = new Regex("^[\u4e00-\u9fa5a-zA-Z0-9_]{2,12}$");
        return regex.IsMatch(name);

    }

	void Start () {
	
	}
	
	void Update () {
	
	}
}
