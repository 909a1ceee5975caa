/*
 * Awards points when an object tagged Ball hits the jar. The jar's type picks the score. The jar
 * then turns on EffectJar, spawns a TextBonus label showing the points, and adds them through
 * ManagerController.Instance.
 */
using UnityEngine;

public class Jar : MonoBehaviour
{

    public GameObject EffectJar;
    public enum jarType
    {
        jar1, jar2, jar3, jar4, jar5
    }
    public jarType _jar;
    int _score;
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ball")
        {
            TextScore t = CreateTextBonus(300);
            // The scores are 300, 200, 100, 200 and 300 for jar1 to jar5, so jar3 pays least; a
            // jar4 hit, for example, shows 200 and adds 200.
            switch (_jar)
            {
                case jarType.jar1:
                    EffectJar.SetActive(true);
                    _score = 300;
                    t.SetText(300);
                    break;
                case jarType.jar2:
                    EffectJar.SetActive(true);
                    t.SetText(200);
                    _score = 200;
                    break;
                case jarType.jar3:
                    EffectJar.SetActive(true);
                    t.SetText(100);
                    _score = 100;

                    break;
                case jarType.jar4:
                    EffectJar.SetActive(true);
                    t.SetText(200);
                    _score = 200;
                    break;
                case jarType.jar5:
                    EffectJar.SetActive(true);
                    t.SetText(300);
                    _score = 300;
                    break;
            }
            ManagerController.Instance.AddScore(_score);
        }
    }
    public GameObject TextBonus;
    public TextScore CreateTextBonus(int Score)
    {
        // Spawns the TextBonus prefab at the jar's position with no rotation and returns its
        // TextScore, whose text the caller sets.
        return TextBonus.Spawn(transform.position, Quaternion.identity).GetComponent<TextScore>();
    }
}
