/*
 * Inspector references for the head bar: its buttons, the three counter labels, and the tip panel.
 */
using UnityEngine;

public class UIHeadGetter : MonoBehaviour
{
    public GameObject btStore;

    public GameObject btBack;

    public UILabel txtCoins;

    public GameObject btBackMain;

    public UILabel txtGrenades;

    public UILabel txtlandmines;

    public GameObject btgrenade;

    public GameObject btlandmine;

    public GameObject Tipmsg;
}
