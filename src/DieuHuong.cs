/*
 * Shows progress as a bar scaled on x, with three star images.
 */
using UnityEngine;
using UnityEngine.UI;

public class DieuHuong : MonoBehaviour
{
	public static DieuHuong Ins;

	public Sprite starOn;

	public Sprite starOff;

	public Image Star1;

	public Image Star2;

	public Image Star3;

	private void Awake()
	{
		Ins = this;
	}

	/// <summary>
	/// Values above 1 are clamped, lower values are not. The thresholds are 0.35, 0.75 and 0.85;
	/// for example 0.8 turns on two stars.
	/// </summary>
	public void SetStar(float _star)
	{
		if (_star > 1f) {
            _star = 1f;
		}
		base.transform.localScale = new Vector3(_star, 1f, 1f);
		if (_star < 0.35f) {
			Star1.sprite = starOff;
			Star2.sprite = starOff;
			Star3.sprite = starOff;
		} else if (_star >= 0.35f && _star < 0.75f) {
			Star1.sprite = starOn;
			Star2.sprite = starOff;
			Star3.sprite = starOff;
		} else if (_star >= 0.75f && _star < 0.85f) {
			Star1.sprite = starOn;
			Star2.sprite = starOn;
			Star3.sprite = starOff;
		} else {
			Star1.sprite = starOn;
			Star2.sprite = starOn;
			Star3.sprite = starOn;
		}
	}
}
