using UnityEngine;
using DG.Tweening;
public class scaleBtn : MonoBehaviour
{
    bool scale;
    // Start is called before the first frame update
    void Start()
    {
        // -1 loops forever; each two-second cycle restarts at the original scale.
        transform.DOScale(new Vector3(0.8f,0.8f,1), 2).SetLoops(-1);
    }
}
