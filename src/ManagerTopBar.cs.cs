/*
 * Drives the in-game top bar and the pause, game-over and win panels. ShowWin, ShowGameOver and
 * btnPauseOnClick each show a full-screen ad, open their panel with the dark overlay, and call
 * MoveGameObject, which sets isClick so the panel's buttons start responding. Home, replay and
 * next set timeScale to 1, wait 0.8 seconds and load a scene. Resume only turns play back on in
 * ManagerController and closes the pause panel. Ins is set in Awake so other scripts can reach
 * this bar.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ManagerTopBar : MonoBehaviour {
	public static ManagerTopBar Ins;
	public Button btnPause;
	public Button btnPause_Home;
	public Button btnPause_Replay;
	public Button btnPause_Resume;
	public Button BtnGameOver_Home;
	public Button BtnGameOver_RePlay;
	public Button BtnWin_Home,BtnWin_Replay,BtnWin_Next;

	public GameObject imgBalck;
	public Text txtLevel;
	public Text txtScore;
	public Text TextLevelGame;
	public Text WinLevel,WinScore;
	public Sprite _star;
	public List<Image> lsStar;

	public GameObject PauseGame;
	public GameObject GameOver;
	public GameObject Win;
	public GameObject Eff,EffectWin;

	/// <summary>
	/// Gates every panel button handler. It is false from the moment a panel is requested until
	/// MoveGameObject runs, so clicks before then do nothing.
	/// </summary>
	private bool isClick = false;
	/// <summary>
	/// Stops btnPauseOnClick from reopening the pause panel and showing another ad while paused.
	/// Only resume clears it.
	/// </summary>
	private bool isPause = false;


	void  Awake ()
	{
		Ins=this;
	}

	void Start () {
		TextLevelGame.text=ManagerController.Instance.GameLevel.ToString();
		btnPause.onClick.AddListener (btnPauseOnClick);
		btnPause_Home.onClick.AddListener (btnPause_HomeOnClick);
		btnPause_Replay.onClick.AddListener (btnPause_ReplayOnClick);
		btnPause_Resume.onClick.AddListener (btnPause_ResumeOnClick);
		// The game-over and win buttons reuse the pause handlers, so they share the same isClick
		// gate.
		BtnGameOver_Home.onClick.AddListener (btnPause_HomeOnClick);
		BtnGameOver_RePlay.onClick.AddListener (btnPause_ReplayOnClick);

		BtnWin_Home.onClick.AddListener (btnPause_HomeOnClick);
		BtnWin_Replay.onClick.AddListener (btnPause_ReplayOnClick);
		BtnWin_Next.onClick.AddListener (BtnWin_NextOnClick);
	}
	public void BtnWin_NextOnClick()
	{
		if (isClick)
		{
			Time.timeScale = 1;
			// With the default of 1, a missing key is stored as 2. The stored level goes up by one
			// before GamePlay reloads.
			int L=PlayerPrefs.GetInt("LevelGame",1);
			PlayerPrefs.SetInt("LevelGame",L+1);
			StartCoroutine (Rep ());

		}
	}
	public void ShowWin(int star){
		ManagerAds.ShowAdmobFull();
		isClick=false;
		Win.SetActive (true);
		imgBalck.SetActive (true);
		StartCoroutine (starwin ());
		WinScore.text=ManagerController.Instance.ScoreGame.ToString();
		WinLevel.text=ManagerController.Instance.GameLevel.ToString();
		MoveGameObject (Win);
	}
	/// <summary>
	/// Lights the stars one by one, 0.6 s apart. Each star takes the lit sprite, scales to 1.6 over
	/// 0.1 s, scales back, then spawns two effects just below it. lsStar needs at least three
	/// entries.
	/// </summary>
	IEnumerator starwin(){
		int j = 0;
		while (j<3)
		{
			yield return new WaitForSeconds(0.6f);
			lsStar[j].sprite=_star;
			lsStar[j].transform.DOScale(new Vector3(1.6f,1.6f,1),0.1f);
			yield return new WaitForSeconds(0.1f);
			lsStar[j].transform.DOScale(new Vector3(1,1,1),0.1f);
			Instantiate(Eff,lsStar[j].transform.position+new Vector3(0,-0.1f),transform.rotation);
			Instantiate(EffectWin,lsStar[j].transform.position+new Vector3(0,-0.1f),transform.rotation);
			j++;
			
		}
	}
	public void BtnGameOver_ResumeOnClick()//game over 
	{
		if (isClick)
		{			

			imgBalck.SetActive (false);
			Time.timeScale = 1;
			SceneManager.LoadScene("GamePlay");
		}
	}
	public void ShowGameOver(){
		ManagerAds.ShowAdmobFull();
		isClick=false;
		GameOver.SetActive (true);
		imgBalck.SetActive (true);
		txtScore.text=ManagerController.Instance.ScoreGame.ToString();
		txtLevel.text=ManagerController.Instance.GameLevel.ToString();
		MoveGameObject (GameOver);
	}
	public void btnPauseOnClick()
	{
		if(!isPause)
		{
			ManagerAds.ShowAdmobFull();
			isPause=true;
			isClick = false;
			// Pausing stops play through the controller's flag rather than through timeScale,
			// which stays unchanged.
			ManagerController.Instance._isPlaying = false;
			PauseGame.SetActive (true);
			imgBalck.SetActive (true);
			MoveGameObject (PauseGame);
		}

	}
	public void  EffectPause(){
		Instantiate(ManagerController.Instance.EffectButton,btnPause.transform.position,btnPause.transform.rotation);
	}
	public void  EffectPauseHome(){
		Instantiate(ManagerController.Instance.EffectButton,btnPause_Home.transform.position,btnPause_Home.transform.rotation);
	}
	public void  EffectPauseReplay(){
		Instantiate(ManagerController.Instance.EffectButton,btnPause_Replay.transform.position,btnPause_Replay.transform.rotation);
	}
	public void  EffectPauseResume(){
		Instantiate(ManagerController.Instance.EffectButton,btnPause_Resume.transform.position,btnPause_Resume.transform.rotation);
	}
	public void  EffectGOHome(){
		Instantiate(ManagerController.Instance.EffectButton,BtnGameOver_Home.transform.position,BtnGameOver_Home.transform.rotation);
	}
	public void  EffectGOReplay(){
		Instantiate(ManagerController.Instance.EffectButton,BtnGameOver_RePlay.transform.position,BtnGameOver_RePlay.transform.rotation);
	}
	public void  EffectWinHome(){
		Instantiate(ManagerController.Instance.EffectButton,BtnWin_Home.transform.position,BtnWin_Home.transform.rotation);
	}
	public void  EffectWinReplay(){
		Instantiate(ManagerController.Instance.EffectButton,BtnWin_Replay.transform.position,BtnWin_Replay.transform.rotation);
	}
	public void  EffectWinNext(){
		Instantiate(ManagerController.Instance.EffectButton,BtnWin_Next.transform.position,BtnWin_Next.transform.rotation);
	}

	/// <summary>
	/// Only opens the isClick gate for the panel buttons.
	/// </summary>
	void MoveGameObject(GameObject obj)
	{
		isClick = true;
	}
	public void btnPause_HomeOnClick()
	{
		if (isClick)
		{
			// WaitForSeconds counts scaled time, so timeScale must be 1 before the coroutine
			// starts or the scene load could stall.
			Time.timeScale = 1;
			StartCoroutine(Home());

		}
	}
	IEnumerator Home()
	{
		yield return new WaitForSeconds(0.8f);
		SceneManager.LoadScene("Home");
	}
	IEnumerator Rep()
	{
		yield return new WaitForSeconds(0.8f);
		SceneManager.LoadScene("GamePlay");
	}
	public void btnPause_ReplayOnClick()
	{
		if (isClick)
		{
			Time.timeScale = 1;
			
			StartCoroutine (Rep ());
		}
	}
	public void btnPause_ResumeOnClick()
	{
		if (isClick)
		{
			// Resume leaves isClick true and does not touch timeScale.
			ManagerController.Instance._isPlaying = true;
			imgBalck.SetActive (false);
			PauseGame.SetActive (false);
			isPause=false;
			print ("Click Resume");
		}
	}

}
