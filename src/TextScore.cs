/*
 * Shows a "+score" text label that rises one unit over one second, then calls Recycle on its game
 * object.
 */
using DG.Tweening;
using UnityEngine;

public class TextScore : MonoBehaviour
{
    public void SetText(int Score)
    {
        GetComponent<TextMesh>().text = "+" + Score;
        transform.DOMove(transform.position + new Vector3(0, 1, 0), 1).OnComplete(() => gameObject.Recycle());
    }
}
