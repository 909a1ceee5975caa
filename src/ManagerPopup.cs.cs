/*
 * Shows a level's details in a popup and handles its two buttons. ShowPopup writes the level
 * number and sets three star images. Exit hides the popup's object, while Go waits 0.8 seconds and
 * then loads the GamePlay scene. Ins is assigned in Awake so that other scripts can reach the
 * popup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ManagerPopup : MonoBehaviour {

	public static ManagerPopup Ins;
	public GameObject effect;

	public Button BtnExit,BtnGo;
	public Text LevelGame;
	public Image Star1,Star2,Star3;
	public Sprite starOff,starOn;

	void Awake(){
		Ins=this;
	}
	void Start () {
		BtnExit.onClick.AddListener(BtnExitOnClick);
		BtnGo.onClick.AddListener(BtnGoOnClick);
	}

	public void EffectBtnGo(){
		Instantiate(effect,BtnGo.transform.position,BtnGo.transform.rotation);
	}
	public void EffectBtnExit(){
		Instantiate(effect,BtnExit.transform.position,BtnExit.transform.rotation);
	}
	public void ShowPopup(int level,int star){
		LevelGame.text=level.ToString();
		// Values outside 0 to 3 match no case, so the stars keep whatever sprites they had before.
		switch(star){
		case 0:
			Star1.sprite=starOff;
			Star2.sprite=starOff;
			Star3.sprite=starOff;
			break;
		case 1:
			Star1.sprite=starOn;
			Star2.sprite=starOff;
			Star3.sprite=starOff;
			break;
		case 2:
			Star1.sprite=starOn;
			Star2.sprite=starOn;
			Star3.sprite=starOff;
			break;
		case 3:
			Star1.sprite=starOn;
			Star2.sprite=starOn;
			Star3.sprite=starOn;
			break;
		}
	}
	public  void BtnExitOnClick(){
		gameObject.SetActive(false);
	}
	public  void BtnGoOnClick(){
		StartCoroutine(LoadGo());
	}
	IEnumerator LoadGo(){
		yield return new WaitForSeconds(0.8f);
		SceneManager.LoadScene("GamePlay");
	}
}
