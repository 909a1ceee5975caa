using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Level list on the select screen: one tile per level, and the saved stars and best scores of
/// each level, kept in PlayerPrefs as one entry per level plus one.
/// </summary>
public class LevelControl : MonoBehaviour
{
    public static LevelControl levelControl;
    public static int NumLevel = 5;

    public Sprite LevelOn;
    public Sprite StarOn;
    public Sprite StarOff;
    public GameObject TilePrefab;
    public Transform Grid;

    void Awake()
    {
        levelControl = this;
    }

    /// <summary>
    /// Unlocked levels (stars 0 to 3) get SetLevel; a locked one (-1) keeps the prefab's look and
    /// has no click listener.
    /// </summary>
    void Start()
    {
        List<int> ls = GetStar();
        for (int i = 0; i < NumLevel; i++)
        {
            GameObject item = Instantiate(TilePrefab);
            item.transform.parent = Grid;
            if (ls[i] >= 0) item.GetComponent<ItemLevel>().SetLevel(i, ls[i]);
        }
    }

    public static List<int> GetListScore()
    {
        return GetList("ListScore", 0);
    }

    public static void SetListScore(List<int> ls)
    {
        PlayerPrefs.SetString("ListScore", string.Join(",", ls));
    }

    /// <summary>
    /// Level 1 starts open with 0 stars; the others start locked at -1.
    /// </summary>
    public static List<int> GetStar()
    {
        return GetList("ListStar", -1);
    }

    public static void SetListStar(List<int> ls)
    {
        PlayerPrefs.SetString("ListStar", string.Join(",", ls));
    }

    static List<int> GetList(string key, int rest)
    {
        List<int> ls = new List<int>();
        string s = PlayerPrefs.GetString(key, "");
        if (s != "")
        {
            foreach (string v in s.Split(',')) ls.Add(int.Parse(v));
        }
        while (ls.Count < NumLevel + 1)
        {
            ls.Add(ls.Count == 0 ? 0 : rest);
        }
        return ls;
    }
}
