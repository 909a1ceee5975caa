/*
 * Drives one bubble, either resting in the shared grid ManagerController.Instance.Balls or flying
 * as ManagerController.Instance.FlyingBall. A flying ball that hits the "Top" collider or another
 * ball turns kinematic, picks a ROW/COLL cell and snaps to it. It then stores itself in the grid
 * and clears FlyingBall and IsMoving, so the next shot can start. After that it calls CheckEat and
 * then CheckBall4. Special IDs change the rules: 6 is a trigger removed on contact, 7 and 8 need
 * several hits, and 10 copies the ID of the ball it meets. Clicking a ball while IsBua is set
 * removes it as a bonus.
 */
using DG.Tweening;
using UnityEngine;

public class BallScript : MonoBehaviour
{
	public int ID;
	public int ROW;
	public int COLL;
	public bool IsOddRow;
	public int NumCollision;
	public GameObject Normal;

	/// <summary>
	/// Runs only in IsBua mode and never on _firstBall or _secondBall. The grid cell is nulled
	/// before Recycle so the grid keeps no reference to a pooled object, and IsBua is cleared so
	/// one click consumes the bonus.
	/// </summary>
	private void OnMouseUp()
	{
		if (ManagerController.Instance.IsBua && base.gameObject != ManagerController.Instance._firstBall.gameObject && base.gameObject != ManagerController.Instance._secondBall.gameObject)
		{
			ManagerController.Instance.Balls [ROW, COLL] = null;
			ManagerController.Instance.BuaEffect (base.transform.position - new Vector3 (0.3f, 0.4f, 0f));
			ManagerBallBonus.Ins.EnabledBua ();
			base.gameObject.Recycle ();
			ManagerController.Instance.IsBua = false;
			ManagerController.Instance.CheckBallEatBonus ();
			print ("Hieu ung xoa bóng bonus bua");
			// IsBua2 stays set for 0.3 s after the removal and is cleared by SetBallFire.
			Invoke ("SetBallFire", 0.3f);
		}
	}

	private void SetBallFire()
	{
		ManagerController.Instance.IsBua2 = false;
	}

	/// <summary>
	/// A ball with ID 6 is a trigger collider (see SetId), so contact arrives here instead of
	/// OnCollisionEnter2D; it is removed from the grid and recycled.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other)
	{
		BallScript hitBall = other.transform.GetComponent<BallScript> ();
		if (hitBall != null && hitBall.ID == 6) {
			ManagerController.Instance.Balls [hitBall.ROW, hitBall.COLL] = null;
			hitBall.gameObject.Recycle ();
			ManagerController.Instance.CheckBall4 ();
		}
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		// Both placement branches act only when this ball is the current FlyingBall, so grid balls
		// touching each other are ignored.
		if (coll.collider.tag == "Top" && ManagerController.Instance.FlyingBall == this) {
			GetComponent<Rigidbody2D> ().isKinematic = true;
			ManagerController.Instance.IsMoving = false;
			// Row 0 is the top row; SetMatrixPos works out the column from the x position.
			SetMatrixPos ();
			ManagerController.Instance.Balls [ROW, COLL] = this;
			ManagerController.Instance.FlyingBall = null;
			ManagerController.Instance.CheckEat (this);
			ManagerController.Instance.CheckBall4 ();
		} else if (coll.collider.tag == "Ball" && ManagerController.Instance.FlyingBall == this) {
			BallScript hitBall = coll.transform.GetComponent<BallScript> ();
			ManagerController.Instance.FlyingBall = null;
			GetComponent<Rigidbody2D> ().isKinematic = true;
			// Either ball with ID 10 takes the other ball's ID and sprite before matching runs, so
			// CheckEat sees matching IDs.
			if (ID == 10) {
				SetBall (hitBall.ID);
			}
			if (hitBall.ID == 10) {
				hitBall.SetBall (ID);
			}
			// The angle from the hit ball toward this ball is first brought into [0, 360); for
			// example -45 becomes 315 and falls in the 270–330 band. The bands don't overlap, so
			// only one applies even though the first test stands apart from the else-if chain.
			float angle = coll.transform.CallAngle (base.transform.position);
			if (angle < 0f) {
				angle += 360f;
			}
			// Bands 30–150 place the ball one row index lower and 210–330 one row index higher;
			// the other bands keep the row. Odd rows are shifted half a ball, so a diagonal
			// neighbour's column depends on hitBall.IsOddRow. Example: hit ball at row 3, column
			// 4, even row, angle 45 gives row 2, column 4, odd row.
			if (angle >= 30f && angle < 90f) {
				ROW = hitBall.ROW - 1;
				if (hitBall.IsOddRow) {
					COLL = hitBall.COLL + 1;
				} else {
					COLL = hitBall.COLL;
				}
				IsOddRow = !hitBall.IsOddRow;
				// Directs holds position offsets added to the hit ball's position: 0 is the next
				// column, 3 the previous column, 1 and 2 the row above, 4 and 5 the row below. The
				// 0.01 s tween is effectively an instant snap.
				base.transform.DOMove (ManagerController.Instance.Directs [1] + (Vector2)coll.transform.position, 0.01f, false);
			}
			if (angle >= 90f && angle < 150f) {
				ROW = hitBall.ROW - 1;
				if (hitBall.IsOddRow) {
					COLL = hitBall.COLL;
				} else {
					COLL = hitBall.COLL - 1;
				}
				IsOddRow = !hitBall.IsOddRow;
				base.transform.DOMove (ManagerController.Instance.Directs [2] + (Vector2)coll.transform.position, 0.01f, false);
			} else if (angle >= 150f && angle < 210f) {
				// At column 0 there is no left neighbour, so the ball goes to the row below
				// instead. The offset is chosen from the new row's parity.
				if (hitBall.COLL > 0) {
					ROW = hitBall.ROW;
					COLL = hitBall.COLL - 1;
					IsOddRow = hitBall.IsOddRow;
					base.transform.DOMove (ManagerController.Instance.Directs [3] + (Vector2)coll.transform.position, 0.01f, false);
				} else {
					ROW = hitBall.ROW + 1;
					COLL = 0;
					IsOddRow = !hitBall.IsOddRow;
					if (!IsOddRow) {
						base.transform.DOMove (ManagerController.Instance.Directs [4] + (Vector2)coll.transform.position, 0.01f, false);
					} else {
						base.transform.DOMove (ManagerController.Instance.Directs [5] + (Vector2)coll.transform.position, 0.01f, false);
					}
				}
			} else if (angle >= 210f && angle < 270f) {
				if (hitBall.COLL > 0) {
					ROW = hitBall.ROW + 1;
					if (hitBall.IsOddRow) {
						COLL = hitBall.COLL;
					} else {
						COLL = hitBall.COLL - 1;
					}
					IsOddRow = !hitBall.IsOddRow;
					base.transform.DOMove (ManagerController.Instance.Directs [4] + (Vector2)coll.transform.position, 0.01f, false);
				} else {
					ROW = hitBall.ROW + 1;
					if (hitBall.IsOddRow) {
						COLL = hitBall.COLL;
					} else {
						COLL = 0;
					}
					IsOddRow = !hitBall.IsOddRow;
					if (!IsOddRow) {
						base.transform.DOMove (ManagerController.Instance.Directs [4] + (Vector2)coll.transform.position, 0.01f, false);
					} else {
						base.transform.DOMove (ManagerController.Instance.Directs [5] + (Vector2)coll.transform.position, 0.01f, false);
					}
				}
			} else if (angle >= 270f && angle < 330f) {
				// Column 10 is treated as the last column; at that edge the ball drops to the row
				// below, the same way column 0 does on the left.
				if (hitBall.COLL < 10) {
					ROW = hitBall.ROW + 1;
					if (hitBall.IsOddRow) {
						COLL = hitBall.COLL + 1;
					} else {
						COLL = hitBall.COLL;
					}
					IsOddRow = !hitBall.IsOddRow;
					base.transform.DOMove (ManagerController.Instance.Directs [5] + (Vector2)coll.transform.position, 0.01f, false);
				} else {
					ROW = hitBall.ROW + 1;
					if (hitBall.IsOddRow) {
						COLL = 10;
					} else {
						COLL = hitBall.COLL;
					}
					IsOddRow = !hitBall.IsOddRow;
					if (!IsOddRow) {
						base.transform.DOMove (ManagerController.Instance.Directs [4] + (Vector2)coll.transform.position, 0.01f, false);
					} else {
						base.transform.DOMove (ManagerController.Instance.Directs [5] + (Vector2)coll.transform.position, 0.01f, false);
					}
				}
			} else if ((angle >= 0f && angle < 30f) || (angle >= 330f && angle < 360f)) {
				if (hitBall.COLL < 10) {
					ROW = hitBall.ROW;
					COLL = hitBall.COLL + 1;
					IsOddRow = hitBall.IsOddRow;
					base.transform.DOMove (ManagerController.Instance.Directs [0] + (Vector2)coll.transform.position, 0.01f, false);
				} else {
					ROW = hitBall.ROW + 1;
					COLL = 10;
					IsOddRow = !hitBall.IsOddRow;
					if (!IsOddRow) {
						base.transform.DOMove (ManagerController.Instance.Directs [4] + (Vector2)coll.transform.position, 0.01f, false);
					} else {
						base.transform.DOMove (ManagerController.Instance.Directs [5] + (Vector2)coll.transform.position, 0.01f, false);
					}
				}
			}
			// CheckBall moves the ball off a cell that is already taken. If a ball is still there
			// afterwards, it is recycled and replaced, so each cell holds at most one ball.
			CheckBall (coll);
			SetName ();
			if (ManagerController.Instance.Balls [ROW, COLL] == null) {
				ManagerController.Instance.Balls [ROW, COLL] = this;
			} else {
				ManagerController.Instance.Balls [ROW, COLL].gameObject.Recycle ();
				ManagerController.Instance.Balls [ROW, COLL] = this;
			}
			ManagerController.Instance.CheckEat (this);
			ManagerController.Instance.IsMoving = false;
			// Hit counters are handled after matching, so a 7 or 8 ball that CheckEat has already
			// removed from the grid is still decremented through this reference.
			CheckCollisionBonus (hitBall);
			ManagerController.Instance.CheckBall4 ();
		} else if (coll.collider.tag == "JarLap") {
			Invoke ("JarDeleteBall", 0.2f);
		}
	}

	/// <summary>
	/// When the chosen cell is taken, tries in turn: left, right, below, below-left and
	/// below-right, and takes the first free cell. The tween is relative to the occupying ball. If
	/// none is free, the occupant is recycled.
	/// </summary>
	private void CheckBall(Collision2D coll)
	{
		if (ManagerController.Instance.Balls [ROW, COLL] != null) {
			print ("Doi lại bóng");
			if (COLL - 1 >= 0 && ManagerController.Instance.Balls [ROW, COLL - 1] == null) {
				base.transform.DOMove (ManagerController.Instance.Directs [3] + (Vector2)ManagerController.Instance.Balls [ROW, COLL].transform.position, 0.01f, false);
				COLL = COLL - 1;
			} else if (COLL + 1 < ManagerController.NumColl && ManagerController.Instance.Balls [ROW, COLL + 1] == null) {
				base.transform.DOMove (ManagerController.Instance.Directs [0] + (Vector2)ManagerController.Instance.Balls [ROW, COLL].transform.position, 0.01f, false);
				COLL = COLL + 1;
			} else if (ManagerController.Instance.Balls [ROW + 1, COLL] == null) {
				base.transform.DOMove (ManagerController.Instance.Directs [4] + (Vector2)ManagerController.Instance.Balls [ROW, COLL].transform.position, 0.01f, false);
				ROW = ROW + 1;
			} else if (COLL - 1 >= 0 && ManagerController.Instance.Balls [ROW + 1, COLL - 1] == null) {
				base.transform.DOMove (ManagerController.Instance.Directs [4] + (Vector2)ManagerController.Instance.Balls [ROW, COLL].transform.position, 0.01f, false);
				ROW = ROW + 1;
				COLL = COLL - 1;
			} else if (COLL + 1 < ManagerController.NumColl && ManagerController.Instance.Balls [ROW + 1, COLL + 1] == null) {
				base.transform.DOMove (ManagerController.Instance.Directs [5] + (Vector2)ManagerController.Instance.Balls [ROW, COLL].transform.position, 0.01f, false);
				ROW = ROW + 1;
				COLL = COLL + 1;
			} else {
				ManagerController.Instance.Balls [ROW, COLL].gameObject.Recycle ();
			}
		}
	}

	public void JarDeleteBall()
	{
		base.gameObject.Recycle ();
	}

	public void DeleteBall2()
	{
		// Adds 50 to ScoreGame and spawns the Normal prefab at this position, but only while the
		// manager exists.
		if (ManagerController.Instance) {
			ManagerController.Instance.ScoreGame += 50;
			Normal.Spawn ().transform.position = base.transform.position;
			base.gameObject.Recycle ();
		}
	}

	public void DeleteBall()
	{
		base.GetComponent<Animator> ().enabled = false;
		base.gameObject.Recycle ();
	}

	/// <summary>
	/// Column comes from x shifted by half the grid width, and odd rows take off another half ball.
	/// For example, with 11 columns, width 0.6 and x = 0 on an even row: (0 + 3.3) / 0.6 = 5.5,
	/// truncated to 5. Only left and right neighbours are tried before the occupant is recycled.
	/// The position is then rebuilt from the column, so the ball sits exactly on the grid.
	/// </summary>
	private void SetMatrixPos()
	{
		ROW = 0;
		if (!ManagerController.Instance.IsOddRow) {
			COLL = (int)((base.transform.position.x + ManagerController.NumColl * ManagerController.Instance.BallWidth / 2f) / ManagerController.Instance.BallWidth);
		} else {
			COLL = (int)((base.transform.position.x + ManagerController.NumColl * ManagerController.Instance.BallWidth / 2f - ManagerController.Instance.BallWidth / 2f) / ManagerController.Instance.BallWidth);
		}
		if (ManagerController.Instance.Balls [ROW, COLL] != null) {
			if (COLL - 1 >= 0 && ManagerController.Instance.Balls [ROW, COLL - 1] == null) {
				COLL = COLL - 1;
			} else if (COLL + 1 < ManagerController.NumColl && ManagerController.Instance.Balls [ROW, COLL + 1] == null) {
				COLL = COLL + 1;
			} else {
				ManagerController.Instance.Balls [ROW, COLL].gameObject.Recycle ();
			}
		}
		Vector2 zero = Vector2.zero;
		if (!ManagerController.Instance.IsOddRow) {
			zero.x = COLL * ManagerController.Instance.BallWidth;
		} else {
			zero.x = COLL * ManagerController.Instance.BallWidth + ManagerController.Instance.BallWidth / 2f;
		}
		zero += ManagerController.Instance.InitPos;
		base.transform.position = zero;
	}

	/// <summary>
	/// Puts a ball into the resting state: Default layer, kinematic, no gravity and a solid
	/// collider. Then it applies the ID rules: 6 becomes a trigger, 7 gets 3 hits and 8 gets 1.
	/// Other IDs leave NumCollision as it was.
	/// </summary>
	public void SetId(int id, int row = 0, int coll = 0)
	{
		ROW = row;
		COLL = coll;
		ID = id;
		if (ManagerController.Instance) {
			base.GetComponent<SpriteRenderer> ().sprite = ManagerController.Instance.BallImgs [id];
		}
		base.gameObject.layer = LayerMask.NameToLayer ("Default");
		base.gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
		base.gameObject.GetComponent<CircleCollider2D> ().isTrigger = false;
		base.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 0f;
		SetName ();
		if (id == 6) {
			base.gameObject.GetComponent<CircleCollider2D> ().isTrigger = true;
		} else if (id == 7) {
			NumCollision = 3;
		} else if (id == 8) {
			NumCollision = 1;
		}
	}

	public void SetName()
	{
		base.name = "Ball[" + ROW + "," + COLL + "]= " + ID;
	}

	/// <summary>
	/// Changes only ID and sprite, unlike SetId, which also resets physics, name and counters.
	/// </summary>
	private void SetBall(int id)
	{
		ID = id;
		if (ManagerController.Instance) {
			base.GetComponent<SpriteRenderer> ().sprite = ManagerController.Instance.BallImgs [id];
		}
		print ("Hieu ung doi mau bong");
	}

	/// <summary>
	/// Each hit lowers the hit ball's counter; at 0 it is removed from the grid with an effect. For
	/// example, a 7 ball starts at 3 and goes on the third hit.
	/// </summary>
	private void CheckCollisionBonus(BallScript obj)
	{
		if (obj.ID == 7 || obj.ID == 8) {
			obj.NumCollision--;
			if (obj.NumCollision < 1) {
				ManagerController.Instance.Balls [obj.ROW, obj.COLL] = null;
				ManagerController.Instance.CreateEffectBall (obj.transform);
				obj.gameObject.Recycle ();
				ManagerController.Instance.CheckBallEatBonus ();
			}
		}
	}
}
