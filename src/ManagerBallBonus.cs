using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hammer button: a click arms the hammer in ManagerController and disables the button until
/// a ball has been hit (EnabledBua).
/// </summary>
public class ManagerBallBonus : MonoBehaviour
{
    public static ManagerBallBonus Ins;
    public Button BtnBua;

    void Awake()
    {
        Ins = this;
    }

    void Start()
    {
        BtnBua.onClick.AddListener(BtnBuaOnClick);
    }

    public void BtnBuaOnClick()
    {
        ManagerController.Instance.IsBua = true;
        ManagerController.Instance.IsBua2 = true;
        BtnBua.interactable = false;
    }

    public void EnabledBua()
    {
        BtnBua.interactable = true;
    }
}
