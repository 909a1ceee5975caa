/*
 * Runs the buttons of the level-select screen. Back waits 0.8 seconds and loads the Home scene;
 * Spin and Pre both open MagicWheel, and Exit closes it. ShowPopup opens the popup object and
 * passes the level and star count to ManagerPopup.Ins. The Effect methods spawn the effect prefab
 * at one button's position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ManagerSelectLevel : MonoBehaviour {

	public static ManagerSelectLevel Ins;
	public GameObject Popup,MagicWheel;
	private int _rotate;
	public GameObject effect;

	public Button BtnBack,BtnSpin,BtnExit,BtnPre;
	private    int  ValueRotate;
	void Awake(){
		Ins=this;
	}
	void Start () {
		BtnBack.onClick.AddListener(BtnBackOnClick);
		BtnExit.onClick.AddListener(BtnExitOnClick);
		BtnPre.onClick.AddListener(BtnPreOnClick);
	}
	public void BtnSpinOnClick(){
		MagicWheel.SetActive(true);

	}
	public void BtnExitOnClick(){
		MagicWheel.SetActive(false);

	}
	public void ShowPopup(int Level,int star){
		// Popup is activated first because ManagerPopup.Ins is assigned in Awake, and Awake runs
		// only once an inactive object is activated.
		Popup.SetActive(true);
		ManagerPopup.Ins.ShowPopup(Level,star);
	}
	public  void BtnBackOnClick(){
		StartCoroutine(LoadBack());
	}
	IEnumerator LoadBack(){
		yield return new WaitForSeconds(0.8f);
		SceneManager.LoadScene("Home");
	}
	public void  BtnPreOnClick(){
		MagicWheel.SetActive(true);
	}
	public void EffectBtnBack(){
		Instantiate(effect,BtnBack.transform.position,BtnBack.transform.rotation);
	}
	public void EffectBtnSpin(){
		Instantiate(effect,BtnSpin.transform.position,BtnSpin.transform.rotation);
	}
	public void EffectBtnExit(){
		Instantiate(effect,BtnExit.transform.position,BtnExit.transform.rotation);
	}
	public void EffectBtnPre(){
		Instantiate(effect,BtnPre.transform.position,BtnPre.transform.rotation);
	}
}
