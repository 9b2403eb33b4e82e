/*
 * Inspector references for the mode menu's buttons, record labels and cancel.
 */
using UnityEngine;

public class UIGameModeGetter : MonoBehaviour
{
    public GameObject btEndless_G;

    public GameObject btEndless_H;

    public UILabel txtRecordGunner;

    public UILabel txtRecordHighway;

    public GameObject btncancel;
}
