/*
 * Sets up one level tile. SetLevel numbers the tile from one, shows up to three stars using
 * sprites from LevelControl.levelControl, and rebinds its button. A click stores the level in
 * PlayerPrefs and asks ManagerSelectLevel to show the popup for that level and its stars.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemLevel : MonoBehaviour
{
    public int LevelGame;
    int _star;
    /// <summary>
    /// level is zero-based, so level 4 shows as "Level5". star is the star count 0 to 3; any other
    /// value leaves the stars active with their current sprites.
    /// </summary>
    public void SetLevel(int level, int star)
    {
        LevelGame = level + 1;
        name = "Level" + LevelGame;
        // Children are read by index: 0 is the number text and 1 to 3 are the stars. All four are
        // switched on first because an earlier call with 0 stars left the stars hidden.
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(3).gameObject.SetActive(true);
        GetComponent<Image>().sprite = LevelControl.levelControl.LevelOn;
        _star = star;
        // For example, star 2 gives stars 1 and 2 the StarOn sprite and star 3 StarOff, while star
        // 0 hides all three instead of changing sprites.
        switch (star)
        {
            case 0:
                transform.GetChild(1).gameObject.SetActive(false);
                transform.GetChild(2).gameObject.SetActive(false);
                transform.GetChild(3).gameObject.SetActive(false);
                break;
            case 1:
                transform.GetChild(1).GetComponent<Image>().sprite = LevelControl.levelControl.StarOn;
                transform.GetChild(2).GetComponent<Image>().sprite = LevelControl.levelControl.StarOff;
                transform.GetChild(3).GetComponent<Image>().sprite = LevelControl.levelControl.StarOff;
                break;
            case 2:
                transform.GetChild(1).GetComponent<Image>().sprite = LevelControl.levelControl.StarOn;
                transform.GetChild(2).GetComponent<Image>().sprite = LevelControl.levelControl.StarOn;
                transform.GetChild(3).GetComponent<Image>().sprite = LevelControl.levelControl.StarOff;

                break;
            case 3:
                transform.GetChild(1).GetComponent<Image>().sprite = LevelControl.levelControl.StarOn;
                transform.GetChild(2).GetComponent<Image>().sprite = LevelControl.levelControl.StarOn;
                transform.GetChild(3).GetComponent<Image>().sprite = LevelControl.levelControl.StarOn;
                break;
        }
        transform.GetChild(0).gameObject.GetComponent<Text>().text = LevelGame.ToString();
        // A reused tile drops the listener of its earlier call, so a click opens the popup once.
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(() => OnClickLevel());
    }
    public void OnClickLevel()
    {
        // Stored under LevelGame as the one-based number, for example 5 for level index 4, before
        // the popup opens.
        PlayerPrefs.SetInt("LevelGame", LevelGame);
        ManagerSelectLevel.Ins.ShowPopup(LevelGame, _star);
    }
}
