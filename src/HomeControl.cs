/*
 * Runs the home menu. Start wires click listeners on the play, sound, more-games, share and exit
 * buttons, slides four of them in with DOTween, then matches the sound and music icons to the
 * flags held by the ManagerSound singleton. The sound and music toggles flip local flags and write
 * them back to ManagerSound, which SetDefault reads again on the next Start. Play loads the
 * level-select scene after a short delay. The Effect methods each spawn the effect prefab on one
 * button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using DG.Tweening;

public class HomeControl : MonoBehaviour
{
    public Button BtnPlay;
    public Button BtnSound;
    public Button BtnMusic;
    public Button BtnMoreGame;
    public Button BtnExit;
    public Button BtnShare;
    public Button BtnSound2;
    public Sprite SoundOn;
    public Sprite SoundOff;
    public Sprite MusicOn;
    public Sprite MusicOff;

    public GameObject effect;
    /// <summary>
    /// True means off: isVolum true goes with the SoundOff sprite and a paused listener, and
    /// isMusic true goes with MusicOff.
    /// </summary>
    bool isVolum = false, isMusic = false;
    void Start()
    {
        BtnPlay.onClick.AddListener(() => BtnPlayOnClick());
        BtnSound2.onClick.AddListener(() => BtnSoundOnClick());
        BtnMoreGame.onClick.AddListener(() => MoreGameOnclick());
        BtnShare.onClick.AddListener(() => MoreGameOnclick2());
        BtnExit.onClick.AddListener(() => BtnExitOnClick());
        // From() makes each tween start at the given world position and move back to where the
        // button was placed, over one second.
        BtnPlay.transform.DOMove(new Vector3(-8, 6, 0), 1).From();
        BtnExit.transform.DOMove(new Vector3(8, 0, 0), 1).From();
        BtnShare.transform.DOMove(new Vector3(8, 0, 0), 1).From();
        BtnSound2.transform.DOMove(new Vector3(8, 0, 0), 1).From();
        SetDefault();
    }

    public void BtnExitOnClick()
    {
        Application.Quit();
    }

    void SetDefault()
    {
        // Only sprites change here; a false flag leaves the sprite that was assigned in the scene.
        isVolum = ManagerSound.Ins.isVolum;
        isMusic = ManagerSound.Ins.isMusic;
        if (isVolum)
        {
            BtnSound2.GetComponent<Image>().sprite = SoundOff;
        }
        if (isMusic)
        {
            BtnMusic.GetComponent<Image>().sprite = MusicOff;
        }
    }

    public void MoreGameOnclick2()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");
    }

    public void MoreGameOnclick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");
    }

    public void BtnPlayOnClick()
    {
        StartCoroutine(LoadScenes());
    }

    IEnumerator LoadScenes()
    {
        // LoadScene runs 0.8 seconds after the click, so the current scene stays up and animating
        // until then.
        yield return new WaitForSeconds(0.8f);
        SceneManager.LoadScene("SelectLevel");
    }

    public void BtnSoundOnClick()
    {
        if (!isVolum)
        {
            BtnSound2.GetComponent<Image>().sprite = SoundOff;
            isVolum = true;
            // Pausing the listener and zeroing its volume mute all audio together; the else branch
            // restores both.
            AudioListener.pause = true;
            AudioListener.volume = 0;
        }
        else
        {
            BtnSound2.GetComponent<Image>().sprite = SoundOn;
            isVolum = false;
            AudioListener.pause = false;
            AudioListener.volume = 1;
        }
        ManagerSound.Ins.isVolum = isVolum;
    }

    public void BtnMusicOnclick()
    {
        if (!isMusic)
        {
            BtnMusic.GetComponent<Image>().sprite = MusicOff;
            isMusic = true;
            // HideBgSound receives the inverse of the flag: false when music is switched off here,
            // true when it is switched back on.
            ManagerSound.Ins.HideBgSound(!isMusic);
        }
        else
        {
            BtnMusic.GetComponent<Image>().sprite = MusicOn;
            isMusic = false;
            ManagerSound.Ins.HideBgSound(!isMusic);
        }
        ManagerSound.Ins.isMusic = isMusic;
    }

    /// <summary>
    /// Each Effect method spawns a new copy of effect at its button's position and rotation;
    /// nothing here destroys the copies.
    /// </summary>
    public void EffectBtnPlay()
    {
        Instantiate(effect, BtnPlay.transform.position, BtnPlay.transform.rotation);
    }
    public void EffectBtnSound()
    {
        Instantiate(effect, BtnSound.transform.position, BtnSound.transform.rotation);
    }
    public void EffectBtnMusic()
    {
        Instantiate(effect, BtnMusic.transform.position, BtnMusic.transform.rotation);
    }
    public void EffectBtnMoreGame()
    {
        Instantiate(effect, BtnMoreGame.transform.position, BtnMoreGame.transform.rotation);
    }
    public void EffectBtnExit()
    {
        Instantiate(effect, BtnExit.transform.position, BtnExit.transform.rotation);
    }
    public void EffectBtnShare()
    {
        Instantiate(effect, BtnShare.transform.position, BtnShare.transform.rotation);
    }
    public void EffectBtnSound2()
    {
        Instantiate(effect, BtnSound2.transform.position, BtnSound2.transform.rotation);
    }
}
