/*
 * Runs one level of a hex-grid bubble shooter. Awake measures the ball prefab to get cell spacing.
 * Start loads the level map from a JSON resource into the Balls grid and spawns the two queued
 * shots. Update aims and fires the front ball and slides the whole grid down every frame. CheckEat
 * takes a ball placed in the grid, flood-fills same-coloured neighbours with Check, and pops
 * groups of three or more; special IDs 9, 11 and 12 clear a neighbourhood, a row or columns
 * instead. After any removal, CheckBallNoDown rebuilds the set of balls linked to row 0 and the
 * colour counts that GetTypeBall draws from, the rest are dropped as physics objects, and an empty
 * set ends the level as a win.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using SimpleJSON;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ManagerController : MonoBehaviour
{
    #region Static variable

    /// <summary>
    /// Grid height in rows. These two values size Balls when each instance is constructed and are
    /// also the bounds of every loop over it, so both uses must agree.
    /// </summary>
    public static int NumRow = 48;
    /// <summary>
    /// Grid width in columns; see NumRow.
    /// </summary>
    public static int NumColl = 11;

    /// <summary>
    /// Set in Awake, so the last manager to wake is the one other scripts reach.
    /// </summary>
    public static ManagerController Instance;

    #endregion

    #region Variable

    [Header("Danh Sach Hinh Anh BAll")]
    public List<Sprite> BallImgs;

    [Header(" Thong Tin Ball && Game")]
    public bool _isPlaying;
    /// <summary>
    /// Set when nothing is left linked to row 0. Update then polls it each frame until at most two
    /// "Ball"-tagged objects remain, and ShowWin clears it.
    /// </summary>
    public bool isWin;
    /// <summary>
    /// Start sets this to 6. It bounds the colour IDs that CheckBallNoDown resets and rerolls; IDs
    /// at or above it count as bonus balls.
    /// </summary>
    public int NumTypeBall;
    /// <summary>
    /// Shots left. A shot decrements it, and a value below 1 lets the match checks call GameOver.
    /// Any shots left after a win are fired off by BonusBallAffterWin, which then sets it to 0.
    /// </summary>
    public int NumberCountFire;
    /// <summary>
    /// Horizontal distance between neighbouring cells, measured from the prefab sprite in Awake.
    /// </summary>
    public float BallWidth;
    /// <summary>
    /// Vertical distance between rows, also set in Awake.
    /// </summary>
    public float BallHeight;
    /// <summary>
    /// Awake sets this to 0. It is the first row read from the map and scanned by the drop loops,
    /// and the upper limit on upward steps in Check and CheckBonusBallBoom.
    /// </summary>
    public int StartRow;                  // còn bao nhiu hàng trống
    /// <summary>
    /// World position of cell (0,0). Even rows start here and odd rows start half a ball further
    /// right; y is recomputed from May every frame.
    /// </summary>
    public Vector2 InitPos;
    /// <summary>
    /// One-based level number. It picks the map resource and indexes (GameLevel - 1) the
    /// LevelControl score and star lists and the shot table.
    /// </summary>
    public int GameLevel;
    public bool IsBua = false;
    /// <summary>
    /// While true, releasing the pointer fires nothing, but aiming still follows the pointer.
    /// </summary>
    public bool IsBua2 = false;
    public bool IsBonus = false;          // check hien bom ball

    /// <summary>
    /// Every ball comes from this prefab via Spawn, and its SpriteRenderer bounds set the cell size
    /// in Awake.
    /// </summary>
    public GameObject BallPrefab;
    [Header("")]
    public RectTransform ImgTop;
    /// <summary>
    /// The pointer must be above this y both to rotate the launcher and to fire.
    /// </summary>
    public Transform LinePos;
    /// <summary>
    /// Grid indexed [row, column]; null means an empty cell. Removal code nulls the slot at a
    /// ball's own ROW/COLL, so those fields must match the indices it was stored under.
    /// </summary>
    public BallScript[,] Balls = new BallScript[NumRow, NumColl];
    /// <summary>
    /// Awake appends the six hex-neighbour offsets, so any entries set in the inspector stay ahead
    /// of them.
    /// </summary>
    public List<Vector2> Directs;
    /// <summary>
    /// Anchor that FallDown moves together with the grid; InitPos.y is derived from it.
    /// </summary>
    public Transform May;
    /// <summary>
    /// Launcher that rotates toward the pointer; its position fixes LaunchPos.
    /// </summary>
    public Transform DirectObj;
    /// <summary>
    /// Set true when a shot is fired. While true, aiming, firing and BonusBall are all ignored.
    /// </summary>
    public bool IsMoving = false;
    /// <summary>
    /// The ball most recently fired from Update.
    /// </summary>
    public BallScript FlyingBall;
    public Transform SecondBallPos;
    public bool IsOddRow = false; // là hàng lẻ
    /// <summary>
    /// Launch speed in world units per second, multiplied onto the unit aim direction.
    /// </summary>
    public int SpeedFireBall = 20;                  // speedBall
    /// <summary>
    /// Indexed by ball ID, so IDs 0 to 12 (the 13 ball sprites) all fit.
    /// </summary>
    public int[] TypeBallCount = new int[13];       // số lượng mỗi type sphere
    /// <summary>
    /// Colour IDs GetTypeBall may hand out, built by GetAllValueBall.
    /// </summary>
    public List<int> LsNumBall;                     // set info
    private int _score = 50;
    /// <summary>
    /// Loaded ball sitting at LaunchPos. These two queued balls are never entered in Balls; each
    /// shot moves the second into this slot and spawns a new second.
    /// </summary>
    public BallScript _firstBall;
    public BallScript _secondBall;

    /// <summary>
    /// Effect instantiated at every ball destroyed by the bomb or fire bonus.
    /// </summary>
    public GameObject BrustFile;

    public GameObject ThunderLine;      // đường Line bonus

    public GameObject EffecBall;
    public GameObject EffecWin;
    public GameObject EffectButton;

    /// <summary>
    /// Effect spawned by BuaEffect.
    /// </summary>
    public GameObject Bua;

    // fallding down
    public Vector2 SpeedFallingDown;
    /// <summary>
    /// FallDown runs only while this and IsMoveDown2 are both true. GameOver acts only if this is
    /// still true, and a successful pop turns it back on.
    /// </summary>
    public bool IsMoveDown;
    public bool IsMoveDown2;
    // tong so lan ban
    private int[] LsFire = new[] { 10, 30, 30, 30, 30, 40, 30, 40, 40, 30, 30, 30, 30, 30, 30, 30, 30, 40, 30, 50, 50, 50, 50, 50, 50, 50, 40, 50, 40, 40, 35, 45, 50, 40, 40, 40, 55,
        50, 50, 50, 50, 50, 50, 50, 50, 50, 50,
        50, 50, 50, 50, 50, 50, 50, 50, 50, 50,
        50, 50, 50, 50, 50, 50, 50, 50, 50, 50,
        50, 50, 50, 50, 50, 50, 50, 50, 50, 50,
        50, 50, 50, 50, 50, 50, 50, 50, 50, 50,
        50, 50, 50, 50, 50, 50, 50, 50, 50, 50,
        50, 50, 50, 50 };
    // diem 
    public int ScoreGame;
    /// <summary>
    /// Best score for this level. It is loaded in Start and written back to LevelControl whenever
    /// ScoreGame passes it.
    /// </summary>
    public int HightScore;


    /// <summary>
    /// Start seeds this with shots × 10 and Read adds 10 per map ball. Example: 30 shots and 60
    /// balls give 300 + 600 = 900; star ratios divide the score by 900 × 7 = 6300.
    /// </summary>
    private int ScoreLevel = 0;                                 // max score curent level
    /// <summary>
    /// Matching group gathered by Check for the current CheckEat call.
    /// </summary>
    private List<BallScript> _ballsRemove = new List<BallScript>();
    /// <summary>
    /// Every ball reachable from row 0, rebuilt by CheckBallNoDown; any ball not in it is dropped.
    /// </summary>
    private List<BallScript> _ballsNoDown = new List<BallScript>();
    /// <summary>
    /// Last pointer position while the button was held; the release test reuses it against LinePos.
    /// </summary>
    private Vector2 _mousePos;
    /// <summary>
    /// Only z is used. The launcher faces z and the shot travels at z + 90 degrees, and
    /// BonusBallAffterWin reuses the last aim.
    /// </summary>
    private Vector3 _directAngle;
    private Vector2 _moveDirect;
    private int _rowDown = 0;
    /// <summary>
    /// Running total of balls popped by consecutive matching shots; a non-matching shot resets it
    /// to 0.
    /// </summary>
    private int numBalleat = 0;
    /// <summary>
    /// False from a shot until the new front ball finishes its 0.5 s tween to LaunchPos.
    /// </summary>
    private bool canShoot = true;
    private Vector3 LaunchPos;
    /// <summary>
    /// Stars awarded for the result. The win branch of CheckBallNoDown resets it to 0, and Update
    /// raises it when the score exceeds ScoreLevel.
    /// </summary>
    int starLevel;
    #endregion

    /// <summary>
    /// Derives the grid geometry from the prefab before any Start runs, so the map and the queued
    /// balls can be placed on it.
    /// </summary>
    void Awake()
    {
        Instance = this;
        Vector3 size = BallPrefab.GetComponent<SpriteRenderer>().bounds.size;
        // The 0.01 margin leaves a small gap between neighbours.
        BallWidth = size.x + 0.01f;
        BallHeight = size.y * Mathf.Sin(45) + 0.01f;

        // Centres the staggered grid. With BallWidth 1: even-row cell 0 sits at -5.5 + 0.25 =
        // -5.25 and odd-row cell 10 at 10.5 - 5.25 = 5.25, so the grid spans symmetrically.
        InitPos.x = -NumColl * BallWidth / 2 + BallWidth / 4;
        StartRow = 0;
        // Row 0 sits two row pitches below May; Update repeats this each frame as May falls.
        InitPos.y = May.position.y - 2 * BallHeight;

        // Neighbour offsets counter-clockwise from the right: right, upper-right, upper-left,
        // left, lower-left, lower-right.
        Directs.Add(new Vector2(BallWidth, 0));
        Directs.Add(new Vector2(BallWidth / 2, BallHeight));
        Directs.Add(new Vector2(-BallWidth / 2, BallHeight));
        Directs.Add(new Vector2(-BallWidth, 0));
        Directs.Add(new Vector2(-BallWidth / 2, -BallHeight));
        Directs.Add(new Vector2(BallWidth / 2, -BallHeight));

        // Default fall of one world unit per second.
        SpeedFallingDown = new Vector2(0, -1f);
    }

    /// <summary>
    /// Shows the Bua effect at v and destroys it after one second.
    /// </summary>
    public void BuaEffect( Vector3 v)
    {
        GameObject a = Instantiate(Bua, v, Quaternion.identity);
        Destroy(a, 1);
    }

    public void  SetSpeedFallingDown()
    {
        SpeedFallingDown = new Vector2(0, -3);
    }
    public void SetSpeedFallingDownDefault()
    {
        SpeedFallingDown = new Vector2(0, -0.1f);
    }
    /// <summary>
    /// Order matters here. ScoreLevel must be seeded before Read adds to it, and GetAllValueBall
    /// and Read must run before the first GetTypeBall. GetTypeBall only returns a colour that
    /// TypeBallCount shows on the board.
    /// </summary>
    void Start()
    {

        AdMobAndroid.hideBanner(true);
        // A fresh install starts at level 1.
        GameLevel = PlayerPrefs.GetInt("LevelGame", 1);


        List<int> ls = LevelControl.GetListScore();
        // A negative stored score is treated as 0.
        HightScore = ls[GameLevel - 1];
        if (HightScore < 0) HightScore = 0;

        // Resets the star display before play.
        DieuHuong.Ins.SetStar(0);
        // A level past the end of LsFire throws on the index, and the catch falls back to 30
        // shots.
        try
        {
            NumberCountFire = LsFire[GameLevel - 1];
        }
        catch (System.Exception)
        {
            NumberCountFire = 30;
            print(NumberCountFire);
        }
        ScoreLevel = NumberCountFire * 10;
        _isPlaying = true;
        IsMoveDown = true;
        IsMoveDown2 = true;



        // Six colours, so queued balls take IDs 0 to 5.
        NumTypeBall = 6;
        GetAllValueBall(NumTypeBall);
        Read(GameLevel);


        // LaunchPos is taken from DirectObj's position. It is reused as the target of every reload
        // tween and as the spawn point in BonusBallAffterWin.
        LaunchPos.x = DirectObj.position.x - 0.001f;                   // size DirectObj = size Ball/2
        LaunchPos.y = DirectObj.position.y + DirectObj.GetComponent<SpriteRenderer>().bounds.size.y / 20 - 0.0135f;
        LaunchPos.z = 0;
        // Row and column 0 are passed only because SetId needs them; queued balls never enter
        // Balls.
        _firstBall = GetBall(LaunchPos);       // tạo 1 ball mới
        _firstBall.SetId(GetTypeBall(), 0, 0);                // set type cho ball

        _secondBall = GetBall(SecondBallPos.position);        // nhưng quả bóng sẽ được bắn
        _secondBall.SetId(GetTypeBall(), 0, 0);


    }

    /// <summary>
    /// Handles the end-of-level wait, feeds the star bar and high score, then, while playing, moves
    /// the grid and handles aim and fire.
    /// </summary>
    void Update()
    {

        // After a clear, waits until falling balls have mostly gone before recording stars.
        if (isWin)
        {
            GameObject[] ls = GameObject.FindGameObjectsWithTag("Ball");
            int count = ls.Length;
            if (count <= 2)
            {
                // Stars are computed only when the score beats ScoreLevel, otherwise starLevel
                // keeps 0. Example: ScoreLevel 900 and score 5000 give 5000 / 6300 ≈ 0.79, which
                // is 2 stars.
                if (ScoreGame > ScoreLevel)
                {
                    starLevel = 1;
                    // Star bands: a ratio below 0.75 gives 1 star, below 0.85 gives 2, and from 0.85
                    // up gives 3.
                    float ratio = (float)ScoreGame / (ScoreLevel * 7);
                    if (ratio < 0.75f)
                    {
                        starLevel = 1;
                    }
                    else if (ratio < 0.85f)
                    {
                        starLevel = 2;
                    }
                    else starLevel = 3;
                }

                // Stored stars only ever increase. The entry after this level is raised from a
                // negative value to 0.
                List<int> lsStar = LevelControl.GetStar();
                if (lsStar[GameLevel - 1] < starLevel) lsStar[GameLevel - 1] = starLevel;
                if (lsStar[GameLevel] < 0) lsStar[GameLevel] = 0;
                LevelControl.SetListStar(lsStar);
                // The win panel waits for shots to run out. BonusBallAffterWin zeroes them a
                // second after the clear, and ShowWin clears isWin so this block stops repeating.
                if (NumberCountFire < 1) ShowWin();
            }
        }

        // set sao
        float diem = (float)ScoreGame / (ScoreLevel * 7);
        // The star bar gets the same ratio every frame, including during play.
        DieuHuong.Ins.SetStar(diem);


        // (2 * (11 ball + 1 so hang le)
        InitPos.y = May.position.y - 2 * BallHeight;
        // load diem
        if (ScoreGame > HightScore)
        {
            // Saves the new best as soon as it is exceeded, the same as AddScore does.
            HightScore = ScoreGame;

            List<int> ls = LevelControl.GetListScore();
            ls[GameLevel - 1] = HightScore;
            LevelControl.SetListScore(ls);

        }

        // After GameOver or a clear, the grid stops falling and input is ignored.
        if (!_isPlaying) return;   // kiểm tra game, game win, game over


        // nếu cờ đc bật và quả bong bóng cuôi cùng nằm phí trên sợi nối thì move ball xuống
        if (IsMoveDown && IsMoveDown2)
            FallDown();


        // Clicks on UI elements neither aim nor fire.
        if (!IsMoving && !EventSystem.current.IsPointerOverGameObject())    // nếu quả bóng ko move 
        {
            // Holding the button re-aims every frame the pointer is above LinePos.
            if (Input.GetMouseButton(0))                                    // get 
            {
                _mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);      // set position mouse

                // check vùng banw bóng
                if (_mousePos.y > LinePos.position.y)
                {
                    // set góc bắn 
                    _directAngle.z = DirectObj.CallAngle(_mousePos) - 90f;  // tính góc
                    DirectObj.eulerAngles = _directAngle;
                }

            }
            // Fires on release, but only once the previous reload tween has finished and IsBua2 is
            // off.
            if (Input.GetMouseButtonUp(0) && canShoot && IsBua2 == false)            // nếu nhả chuột
            {
                // Uses the last held position, so a release below LinePos fires nothing.
                if (_mousePos.y > LinePos.position.y)
                {
                    if (IsBonus)
                    {
                        // A bonus loaded by BonusBall counts as spent once fired.
                        IsBonus = false;

                    }
                    FlyingBall = null;                          // set biến flybal = null
                    FlyingBall = _firstBall;                    // mỗi lần bắn

                    IsMoving = true;

                    // Adds back the 90 removed when aiming. Example: z = 0 gives cos 90° = 0 and
                    // sin 90° = 1, so the shot goes straight up at (0, 20).
                    _moveDirect.x = Mathf.Cos((_directAngle.z + 90f) * Mathf.Deg2Rad);
                    _moveDirect.y = Mathf.Sin((_directAngle.z + 90f) * Mathf.Deg2Rad);
                    _moveDirect *= SpeedFireBall;

                    // bóng các
                    _firstBall.GetComponent<Rigidbody2D>().velocity = _moveDirect; //nếu bóng now= null thì ko chay zo dc
                    // The fired ball becomes dynamic and collidable only now; queued balls stay
                    // kinematic.
                    _firstBall.GetComponent<Rigidbody2D>().isKinematic = false;
                    _firstBall.GetComponent<CircleCollider2D>().enabled = true;


                    // Advances the queue. The old second ball slides to the launcher and firing
                    // stays locked until the tween completes.
                    _firstBall = _secondBall;                   // set quả ball 2 thành quả firstball
                    _firstBall.transform.DOMove(LaunchPos, 0.5f).OnComplete(() =>
                    {

                        canShoot = true;
                    });
                    _secondBall = null;
                    // Set after the tween is started; the OnComplete callback runs later and
                    // re-enables firing.
                    canShoot = false;
                    _secondBall = GetBall(SecondBallPos.position);
                    _secondBall.SetId(GetTypeBall(), 0, 0);     // get type quả 2 mới

                    NumberCountFire--;         // giảm đạn khi bắn
                }

            }


        }


    }

    /// <summary>
    /// Turns the loaded ball into bonus type ID - 1. The call is ignored while a shot is in flight.
    /// </summary>
    public void BonusBall(int ID) // quả bonus
    {
        if (!IsMoving)
        {
            IsBonus = true;

            _firstBall.SetId(ID - 1, 0, 0);
        }
    }

    /// <summary>
    /// Swaps only the IDs; both ball objects stay where they are.
    /// </summary>
    public void SwapsBall() // đổi quả
    {
        int id = _firstBall.ID;
        _firstBall.SetId(_secondBall.ID, 0, 0);
        _secondBall.SetId(id, 0, 0);
    }
    /// <summary>
    /// Điều 
    /// </summary>
    private void FallDown()
    {

        // Moves every grid ball and May by the same per-frame step. Only transforms move, grid
        // indices stay unchanged, and InitPos follows through May.
        for (int i = 0; i < NumRow; i++)
        {
            for (int j = 0; j < NumColl; j++)
            {
                if (Balls[i, j] != null)
                {
                    Balls[i, j].transform.position += (Vector3)SpeedFallingDown * Time.deltaTime;  // rớt quả bóng 
                }
            }
        }

        May.position += (Vector3)SpeedFallingDown * Time.deltaTime;
    }

    /// <summary>
    /// Resolves a ball that has taken its grid cell: a colour match, or one of the bonus effects,
    /// then drops anything cut off from row 0.
    /// </summary>
    public void CheckEat(BallScript ball) // check bỏ vào       
    {
        // IDs 0 to 6 match by colour; higher IDs go to the special handlers below.
        if (ball.ID < 7)    // sphere normal 0->6
        {
            // The placed ball seeds the group, so a count of 3 means it plus two linked neighbours
            // of its ID.
            _ballsRemove.Clear();
            _ballsRemove.Add(ball);
            Check(ball);

            if (_ballsRemove.Count >= 3)    // count bong giong nhau >3-> eat
            {
                // A successful pop turns grid falling back on if it had been stopped.
                if (IsMoveDown == false) IsMoveDown = true;


                numBalleat += _ballsRemove.Count;

                foreach (BallScript t in _ballsRemove)   // remove ball giong nhau
                {
                    t.DeleteBall2();
                    // Clears the slot through the ball's own ROW/COLL.
                    Balls[t.ROW, t.COLL] = null;

                    if (ManagerSound.Ins != null) ManagerSound.Ins.PlaySoundBallBreak();
                }

                // Rebuilds the row-0-linked set after the pop. This can also end the level as a
                // win if nothing is left hanging.
                CheckBallNoDown();

                // Every ball still in the grid but not linked to row 0 is detached. Its slot is
                // nulled and it becomes a solid, gravity-driven object on layer Ball2 with a
                // random push.
                for (int i = StartRow; i < NumRow; i++)
                {
                    for (int j = 0; j < NumColl; j++)
                    {
                        if (Balls[i, j] != null && !_ballsNoDown.Contains(Balls[i, j]))
                        {
                            GameObject a = Balls[i, j].gameObject;
                            Balls[i, j] = null;

                            a.name = "Down";
                            a.GetComponent<Rigidbody2D>().isKinematic = false;
                            a.GetComponent<Rigidbody2D>().gravityScale = 1;
                            a.GetComponent<Rigidbody2D>().AddForce(new Vector3(Random.RandomRange(-300, 300), Random.RandomRange(-300, 300), 0));
                            a.GetComponent<CircleCollider2D>().isTrigger = false;

                            a.layer = LayerMask.NameToLayer("Ball2");

                        }
                    }
                }
                // isGameOver ends up true only when row 0 is empty. GameOver is called in the
                // opposite case, when row 0 still has a ball and no shots remain; an emptied board
                // is left to the win path.
                bool isGameOver = true;
                for (int i = 0; i < NumColl; i++)
                {
                    if (Balls[0, i] != null)
                    {
                        isGameOver = false;
                        break;
                    }
                }


                if (!isGameOver && NumberCountFire < 1)
                {
                    GameOver();
                }
            }
            else
            {
                // A non-matching shot breaks the pop streak, and with no shots left it ends the
                // game.
                numBalleat = 0;
                if (NumberCountFire < 1)
                {
                    GameOver();
                }
            }

        }
        else
        {
            // 11 clears the ball's row, 12 clears its column, 9 blasts its neighbours.
            switch (ball.ID)
            {
                case 11:
                    CheckEatBonusBallSet(ball);

                    break;

                case 12:
                    CheckEatBonusBallLua(ball);

                    break;
                case 9:
                    CheckBonusBallBoom(ball);
                    break;
            }

            // Runs after every special ID, including IDs with no case here, so cut-off balls still
            // drop.
            CheckBall4();
        }
    }


    /// <summary>
    /// Detaches every ball not linked to row 0, the same as the drop pass in CheckEat but without
    /// the game-over check.
    /// </summary>
    public void CheckBall4()
    {

        CheckBallNoDown();

        for (int i = StartRow; i < NumRow; i++)
        {
            for (int j = 0; j < NumColl; j++)
            {
                if (Balls[i, j] != null && !_ballsNoDown.Contains(Balls[i, j]))
                {
                    GameObject a = Balls[i, j].gameObject;
                    Balls[i, j] = null;

                    a.name = "Down";
                    a.GetComponent<Rigidbody2D>().isKinematic = false;
                    a.GetComponent<Rigidbody2D>().gravityScale = 1;
                    a.GetComponent<Rigidbody2D>().AddForce(new Vector3(Random.RandomRange(-300, 300), Random.RandomRange(-300, 300), 0));
                    a.GetComponent<CircleCollider2D>().isTrigger = false;

                    a.layer = LayerMask.NameToLayer("Ball2");



                }
            }
        }
    }


    /// <summary>
    /// Adds to the score and saves a new best to LevelControl immediately.
    /// </summary>
    public void AddScore(int _score)
    {
        ScoreGame += _score;
        if (ScoreGame > HightScore)
        {
            HightScore = ScoreGame;

            List<int> ls = LevelControl.GetListScore();
            ls[GameLevel - 1] = HightScore;
            LevelControl.SetListScore(ls);
        }

    }
    /// <summary>
    /// Destroys the bomb's cell and its six hex neighbours, each with a burst effect. Example: a
    /// bomb at even row 2, column 4 clears (2,3), (2,5), (1,4), (3,4), (1,3) and (3,3). Then it
    /// drops whatever is cut off.
    /// </summary>
    public void CheckBonusBallBoom(BallScript ball)
    {
        // tawh
        if (ball.COLL + 1 < NumColl && Balls[ball.ROW, ball.COLL + 1] != null)
        {
            Instantiate(BrustFile, Balls[ball.ROW, ball.COLL + 1].gameObject.transform.position, Quaternion.identity);
            Balls[ball.ROW, ball.COLL + 1].gameObject.Recycle();
            Balls[ball.ROW, ball.COLL + 1] = null;
        }



        // tvaj
        if (ball.COLL > 0 && Balls[ball.ROW, ball.COLL - 1] != null)
        {
            Instantiate(BrustFile, Balls[ball.ROW, ball.COLL - 1].gameObject.transform.position, Quaternion.identity);
            Balls[ball.ROW, ball.COLL - 1].gameObject.Recycle();
            Balls[ball.ROW, ball.COLL - 1] = null;
        }



        // dwois
        if (ball.ROW > StartRow && Balls[ball.ROW - 1, ball.COLL] != null)
        {
            Instantiate(BrustFile, Balls[ball.ROW - 1, ball.COLL].gameObject.transform.position, Quaternion.identity);
            Balls[ball.ROW - 1, ball.COLL].gameObject.Recycle();
            Balls[ball.ROW - 1, ball.COLL] = null;
        }



        // troen
        if (ball.ROW + 1 < NumRow && Balls[ball.ROW + 1, ball.COLL] != null)
        {
            Instantiate(BrustFile, Balls[ball.ROW + 1, ball.COLL].gameObject.transform.position, Quaternion.identity);
            Balls[ball.ROW + 1, ball.COLL].gameObject.Recycle();

            Balls[ball.ROW + 1, ball.COLL] = null;
        }

        // Even rows reach their diagonal neighbours at column - 1 and odd rows at column + 1,
        // matching the half-ball offset Read gives odd rows.
        if (ball.IsOddRow == false)
        {
            // dwois tren 18
            if (ball.ROW > StartRow && ball.COLL > 0 && Balls[ball.ROW - 1, ball.COLL - 1] != null)
            {
                Instantiate(BrustFile, Balls[ball.ROW - 1, ball.COLL - 1].gameObject.transform.position, Quaternion.identity);
                Balls[ball.ROW - 1, ball.COLL - 1].gameObject.Recycle();

                Balls[ball.ROW - 1, ball.COLL - 1] = null;
            }


            // dwois duoi 20
            if (ball.ROW + 1 < NumRow && ball.COLL > 0 && Balls[ball.ROW + 1, ball.COLL - 1] != null)
            {
                Instantiate(BrustFile, Balls[ball.ROW + 1, ball.COLL - 1].gameObject.transform.position, Quaternion.identity);
                Balls[ball.ROW + 1, ball.COLL - 1].gameObject.Recycle();

                Balls[ball.ROW + 1, ball.COLL - 1] = null;
            }
        }
        else
        {
            // trees trên 18
            if (ball.ROW > StartRow && ball.COLL + 1 < NumColl && Balls[ball.ROW - 1, ball.COLL + 1] != null)
            {
                Instantiate(BrustFile, Balls[ball.ROW - 1, ball.COLL + 1].gameObject.transform.position, Quaternion.identity);
                Balls[ball.ROW - 1, ball.COLL + 1].gameObject.Recycle();
                Balls[ball.ROW - 1, ball.COLL + 1] = null;
            }


            // tres dwois 20
            if (ball.ROW + 1 < NumRow && ball.COLL + 1 < NumColl && Balls[ball.ROW + 1, ball.COLL + 1] != null)
            {
                Instantiate(BrustFile, Balls[ball.ROW + 1, ball.COLL + 1].gameObject.transform.position, Quaternion.identity);
                Balls[ball.ROW + 1, ball.COLL + 1].gameObject.Recycle();
                Balls[ball.ROW + 1, ball.COLL + 1] = null;
            }
        }



        // The bomb's own cell is cleared last, only if it is stored in the grid.
        if (Balls[ball.ROW, ball.COLL] != null)
        {
            Instantiate(BrustFile, Balls[ball.ROW, ball.COLL].gameObject.transform.position, Quaternion.identity);
            Balls[ball.ROW, ball.COLL].gameObject.Recycle();
            Balls[ball.ROW, ball.COLL] = null;
        }



        CheckBallEatBonus();
    }


    /// <summary>
    /// Clears the ball's whole column, itself included. If fewer than 2 balls went, it also clears
    /// the column to the left, and if the total is still under 2, the column to the right. Example:
    /// a column holding only the fire ball gives count 1, so the left column is cleared too.
    /// </summary>
    public void CheckEatBonusBallLua(BallScript ball)
    {
        int count = 0;
        for (int j = 0; j < NumRow; j++)
        {
            if (Balls[j, ball.COLL] != null)
            {
                count++;
                Instantiate(BrustFile, Balls[j, ball.COLL].gameObject.transform.position, Quaternion.identity);
                Balls[j, ball.COLL].gameObject.Recycle();
                Balls[j, ball.COLL] = null;
            }
        }

        if (count < 2)
        {
            if (ball.COLL - 1 >= 0)
            {
                for (int j = 0; j < NumRow; j++)
                {
                    if (Balls[j, ball.COLL - 1] != null)
                    {
                        count++;
                        Instantiate(BrustFile, Balls[j, ball.COLL - 1].gameObject.transform.position, Quaternion.identity);
                        Balls[j, ball.COLL - 1].gameObject.Recycle();
                        Balls[j, ball.COLL - 1] = null;
                    }
                }
            }
        }

        if (count < 2)
        {
            if (ball.COLL + 1 < NumColl)
            {
                for (int j = 0; j < NumRow; j++)
                {
                    if (Balls[j, ball.COLL + 1] != null)
                    {
                        count++;
                        Instantiate(BrustFile, Balls[j, ball.COLL + 1].gameObject.transform.position, Quaternion.identity);
                        Balls[j, ball.COLL + 1].gameObject.Recycle();
                        Balls[j, ball.COLL + 1] = null;
                    }
                }
            }

        }


        CheckBallEatBonus();
    }

    /// <summary>
    /// Drop pass used after bonus effects. It detaches unlinked balls with gravity 2 and a smaller
    /// push, then applies the same row-0 game-over rule as CheckEat.
    /// </summary>
    public void CheckBallEatBonus()
    {
        CheckBallNoDown();

        int dem = 0;
        for (int i = StartRow; i < NumRow; i++)
        {
            for (int j = 0; j < NumColl; j++)
            {
                if (Balls[i, j] != null && !_ballsNoDown.Contains(Balls[i, j]))
                {
                    dem++;
                    GameObject a = Balls[i, j].gameObject;
                    Balls[i, j] = null;

                    a.name = "Down";
                    a.GetComponent<Rigidbody2D>().isKinematic = false;
                    a.GetComponent<Rigidbody2D>().gravityScale = 2;
                    a.GetComponent<Rigidbody2D>().AddForce(new Vector3(Random.RandomRange(-100, 100), Random.RandomRange(-100, 100), 0));
                    a.GetComponent<CircleCollider2D>().isTrigger = false;

                    a.layer = LayerMask.NameToLayer("Ball2");

                }
            }
        }
        bool isGameOver = true;
        for (int i = 0; i < NumColl; i++)
        {
            if (Balls[0, i] != null)
            {
                isGameOver = false;
                break;
            }
        }


        if (!isGameOver && NumberCountFire < 1)
        {
            GameOver();
        }
    }
    /// <summary>
    /// Plays the line effect across the row, then recycles every ball in that row, the bonus ball
    /// included, with no burst effect per ball.
    /// </summary>
    public void CheckEatBonusBallSet(BallScript ball)
    {
        CreateBonusSet(ball);
        for (int j = 0; j < NumColl; j++)
        {
            if (Balls[ball.ROW, j] != null)
            {
                Balls[ball.ROW, j].gameObject.Recycle();
                Balls[ball.ROW, j] = null;
            }
        }


        CheckBallEatBonus();
    }

    /// <summary>
    /// i runs to NumColl inclusive, so 12 effects are placed at even-row x offsets 0 to 11 ×
    /// BallWidth on the ball's row, relative to the current InitPos.
    /// </summary>
    private void CreateBonusSet(BallScript ball)
    {
        Vector2 tsp;
        for (int i = 0; i <= NumColl; i++)
        {
            tsp.x = i * BallWidth;
            tsp.y = -ball.ROW * BallHeight;
            GameObject a = Instantiate(ThunderLine, tsp + InitPos, Quaternion.identity);
            Destroy(a, 0.7f);

        }
    }

    /// <summary>
    /// Spawns the EffecBall effect at the given transform's position.
    /// </summary>
    public void CreateEffectBall(Transform tran)
    {
        EffecBall.Spawn(tran.position, Quaternion.identity);
    }

    /// <summary>
    /// Flood-fills from every ball in row 0 to find all attached balls. Along the way it recounts
    /// colours 0 to NumTypeBall - 1 in TypeBallCount, so the counts reflect only balls still
    /// hanging.
    /// </summary>
    private void CheckBallNoDown()
    {
        _ballsNoDown.Clear();
        for (int i = 0; i < NumTypeBall; i++)
        {
            TypeBallCount[i] = 0;
        }

        for (int i = 0; i < NumColl; i++)
        {
            if (Balls[0, i] != null)
            {
                TypeBallCount[Balls[0, i].ID]++;
                _ballsNoDown.Add(Balls[0, i]);
                CheckNoDown(Balls[0, i]);
            }
        }

        // Queued balls whose colour no longer hangs on the board are rerolled, so the player is
        // never handed a colour that cannot match. A queued bonus (ID NumTypeBall and up) stays.
        if (_ballsNoDown.Count > 0)
        {
            if (_firstBall.ID < NumTypeBall && TypeBallCount[_firstBall.ID] == 0)
            {
                _firstBall.ID = GetTypeBall();
                _firstBall.SetId(_firstBall.ID, 0, 0);
            }

            if (_secondBall.ID < NumTypeBall && TypeBallCount[_secondBall.ID] == 0)
            {
                _secondBall.ID = GetTypeBall();
                _secondBall.SetId(_secondBall.ID, 0, 0);
            }
        }
        else
        {
            // Nothing is linked to row 0, so row 0 is empty and the level is cleared. Falling and
            // input stop, the score is saved, leftover shots are scheduled after one second, and
            // isWin lets Update record stars.
            IsMoveDown = false;
            _isPlaying = false;
            starLevel = 0;
            if (ScoreGame > HightScore)
            {
                HightScore = ScoreGame;

                List<int> ls = LevelControl.GetListScore();
                ls[GameLevel - 1] = HightScore;
                LevelControl.SetListScore(ls);
            }

            if (NumberCountFire > 0)
            {
                Invoke("BonusBallAffterWin", 1);
            }
            isWin = true;
        }
    }
    /// <summary>
    /// Launches one ball per remaining shot from LaunchPos along the last aim at speed 12. Each is
    /// made to fall like a dropped ball, and the shot count is then zeroed so Update can show the
    /// win.
    /// </summary>
    public void BonusBallAffterWin()
    {
        for (int i = 0; i < NumberCountFire; i++)
        {
            BallScript a = GetBall(LaunchPos);
            _moveDirect.x = Mathf.Cos((_directAngle.z + 90f) * Mathf.Deg2Rad);
            _moveDirect.y = Mathf.Sin((_directAngle.z + 90f) * Mathf.Deg2Rad);
            _moveDirect *= 12;

            a.gameObject.GetComponent<Rigidbody2D>().velocity = _moveDirect;
            a.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
            a.gameObject.GetComponent<CircleCollider2D>().enabled = true;

            a.gameObject.name = "Down";
            a.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
            a.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
            a.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector3(Random.RandomRange(-300, 300), Random.RandomRange(-300, 300), 0));
            a.gameObject.GetComponent<CircleCollider2D>().isTrigger = false;

            a.gameObject.layer = LayerMask.NameToLayer("Ball2");

        }
        NumberCountFire = 0;
    }

    /// <summary>
    /// Plays the win sound, shows the result with starLevel, and clears isWin so Update stops
    /// re-saving stars.
    /// </summary>
    public void ShowWin()
    {

        if (ManagerSound.Ins != null) ManagerSound.Ins.PlaySoundWin();
        ManagerTopBar.Ins.ShowWin(starLevel);

        isWin = false;


    }
    /// <summary>
    /// Acts once only: the first call clears both flags that guard it.
    /// </summary>
    public void GameOver()
    {

        if (IsMoveDown && _isPlaying)
        {
            IsMoveDown = false;
            _isPlaying = false;
            if (ManagerTopBar.Ins != null) ManagerTopBar.Ins.ShowGameOver();
            if (ManagerSound.Ins != null) ManagerSound.Ins.PlaySoundGameOver();
        }
    }
    /// <summary>
    /// own check 
    /// </summary>
    /// <param name="ball"></param>
    private void CheckNoDown(BallScript ball)
    {
        // Depth-first walk over the six hex neighbours, using the same parity rule as
        // CheckBonusBallBoom. Each unvisited ball is added to _ballsNoDown and counted by ID
        // before recursing; the Contains test keeps each ball from being visited twice.
        if (ball.COLL + 1 < NumColl && Balls[ball.ROW, ball.COLL + 1] != null && !_ballsNoDown.Contains(Balls[ball.ROW, ball.COLL + 1]))
        {
            TypeBallCount[Balls[ball.ROW, ball.COLL + 1].ID]++;
            _ballsNoDown.Add(Balls[ball.ROW, ball.COLL + 1]);
            CheckNoDown(Balls[ball.ROW, ball.COLL + 1]);
        }
        if (ball.COLL > 0 && Balls[ball.ROW, ball.COLL - 1] != null && !_ballsNoDown.Contains(Balls[ball.ROW, ball.COLL - 1]))
        {
            TypeBallCount[Balls[ball.ROW, ball.COLL - 1].ID]++;
            _ballsNoDown.Add(Balls[ball.ROW, ball.COLL - 1]);
            CheckNoDown(Balls[ball.ROW, ball.COLL - 1]);
        }
        if (ball.ROW > 0 && Balls[ball.ROW - 1, ball.COLL] != null && !_ballsNoDown.Contains(Balls[ball.ROW - 1, ball.COLL]))
        {
            TypeBallCount[Balls[ball.ROW - 1, ball.COLL].ID]++;
            _ballsNoDown.Add(Balls[ball.ROW - 1, ball.COLL]);
            CheckNoDown(Balls[ball.ROW - 1, ball.COLL]);
        }
        if (ball.ROW + 1 < NumRow && Balls[ball.ROW + 1, ball.COLL] != null && !_ballsNoDown.Contains(Balls[ball.ROW + 1, ball.COLL]))
        {
            TypeBallCount[Balls[ball.ROW + 1, ball.COLL].ID]++;
            _ballsNoDown.Add(Balls[ball.ROW + 1, ball.COLL]);
            CheckNoDown(Balls[ball.ROW + 1, ball.COLL]);
        }

        if (ball.IsOddRow == false)             //only colums NORMAL 
        {
            if (ball.ROW > StartRow && ball.COLL > 0 && Balls[ball.ROW - 1, ball.COLL - 1] != null && !_ballsNoDown.Contains(Balls[ball.ROW - 1, ball.COLL - 1]))
            {
                TypeBallCount[Balls[ball.ROW - 1, ball.COLL - 1].ID]++;
                _ballsNoDown.Add(Balls[ball.ROW - 1, ball.COLL - 1]);
                CheckNoDown(Balls[ball.ROW - 1, ball.COLL - 1]);
            }
            if (ball.ROW + 1 < NumRow && ball.COLL > 0 && Balls[ball.ROW + 1, ball.COLL - 1] != null && !_ballsNoDown.Contains(Balls[ball.ROW + 1, ball.COLL - 1]))
            {
                TypeBallCount[Balls[ball.ROW + 1, ball.COLL - 1].ID]++;
                _ballsNoDown.Add(Balls[ball.ROW + 1, ball.COLL - 1]);
                CheckNoDown(Balls[ball.ROW + 1, ball.COLL - 1]);
            }
        }
        else
        {
            if (ball.ROW > StartRow && ball.COLL + 1 < NumColl && Balls[ball.ROW - 1, ball.COLL + 1] != null && !_ballsNoDown.Contains(Balls[ball.ROW - 1, ball.COLL + 1]))
            {
                TypeBallCount[Balls[ball.ROW - 1, ball.COLL + 1].ID]++;
                _ballsNoDown.Add(Balls[ball.ROW - 1, ball.COLL + 1]);
                CheckNoDown(Balls[ball.ROW - 1, ball.COLL + 1]);
            }
            if (ball.ROW + 1 < NumRow && ball.COLL + 1 < NumColl && Balls[ball.ROW + 1, ball.COLL + 1] != null && !_ballsNoDown.Contains(Balls[ball.ROW + 1, ball.COLL + 1]))
            {
                TypeBallCount[Balls[ball.ROW + 1, ball.COLL + 1].ID]++;
                _ballsNoDown.Add(Balls[ball.ROW + 1, ball.COLL + 1]);
                CheckNoDown(Balls[ball.ROW + 1, ball.COLL + 1]);
            }
        }
    }

    /// <summary>
    /// own check
    /// </summary>
    /// <param name="ball"></param>
    private void Check(BallScript ball)
    {
        // Same hex walk as CheckNoDown, but it follows only neighbours with the seed's ID and
        // collects them into _ballsRemove.
        if (ball.COLL + 1 < NumColl && Balls[ball.ROW, ball.COLL + 1] != null && Balls[ball.ROW, ball.COLL + 1].ID == ball.ID && !_ballsRemove.Contains(Balls[ball.ROW, ball.COLL + 1]))
        {
            _ballsRemove.Add(Balls[ball.ROW, ball.COLL + 1]);
            Check(Balls[ball.ROW, ball.COLL + 1]);
        }
        if (ball.COLL > 0 && Balls[ball.ROW, ball.COLL - 1] != null && Balls[ball.ROW, ball.COLL - 1].ID == ball.ID && !_ballsRemove.Contains(Balls[ball.ROW, ball.COLL - 1]))
        {
            _ballsRemove.Add(Balls[ball.ROW, ball.COLL - 1]);
            Check(Balls[ball.ROW, ball.COLL - 1]);
        }
        if (ball.ROW > StartRow && Balls[ball.ROW - 1, ball.COLL] != null && Balls[ball.ROW - 1, ball.COLL].ID == ball.ID && !_ballsRemove.Contains(Balls[ball.ROW - 1, ball.COLL]))
        {
            _ballsRemove.Add(Balls[ball.ROW - 1, ball.COLL]);
            Check(Balls[ball.ROW - 1, ball.COLL]);
        }
        if (ball.ROW + 1 < NumRow && Balls[ball.ROW + 1, ball.COLL] != null && Balls[ball.ROW + 1, ball.COLL].ID == ball.ID && !_ballsRemove.Contains(Balls[ball.ROW + 1, ball.COLL]))
        {
            _ballsRemove.Add(Balls[ball.ROW + 1, ball.COLL]);
            Check(Balls[ball.ROW + 1, ball.COLL]);
        }

        if (ball.IsOddRow == false)
        {
            if (ball.ROW > StartRow && ball.COLL > 0 && Balls[ball.ROW - 1, ball.COLL - 1] != null && Balls[ball.ROW - 1, ball.COLL - 1].ID == ball.ID && !_ballsRemove.Contains(Balls[ball.ROW - 1, ball.COLL - 1]))
            {
                _ballsRemove.Add(Balls[ball.ROW - 1, ball.COLL - 1]);
                Check(Balls[ball.ROW - 1, ball.COLL - 1]);
            }
            if (ball.ROW + 1 < NumRow && ball.COLL > 0 && Balls[ball.ROW + 1, ball.COLL - 1] != null && Balls[ball.ROW + 1, ball.COLL - 1].ID == ball.ID && !_ballsRemove.Contains(Balls[ball.ROW + 1, ball.COLL - 1]))
            {
                _ballsRemove.Add(Balls[ball.ROW + 1, ball.COLL - 1]);
                Check(Balls[ball.ROW + 1, ball.COLL - 1]);
            }
        }
        else
        {
            if (ball.ROW > StartRow && ball.COLL + 1 < NumColl && Balls[ball.ROW - 1, ball.COLL + 1] != null && Balls[ball.ROW - 1, ball.COLL + 1].ID == ball.ID && !_ballsRemove.Contains(Balls[ball.ROW - 1, ball.COLL + 1]))
            {
                _ballsRemove.Add(Balls[ball.ROW - 1, ball.COLL + 1]);
                Check(Balls[ball.ROW - 1, ball.COLL + 1]);
            }
            if (ball.ROW + 1 < NumRow && ball.COLL + 1 < NumColl && Balls[ball.ROW + 1, ball.COLL + 1] != null && Balls[ball.ROW + 1, ball.COLL + 1].ID == ball.ID && !_ballsRemove.Contains(Balls[ball.ROW + 1, ball.COLL + 1]))
            {
                _ballsRemove.Add(Balls[ball.ROW + 1, ball.COLL + 1]);
                Check(Balls[ball.ROW + 1, ball.COLL + 1]);
            }
        }
    }


    /// <summary>
    /// Khởi tạo map
    /// </summary>
    /// <param name="mapId"></param>
    public void Read(int mapId = 0)
    {

        // Loads the map from Resources at "Map/map" + mapId. A missing asset leaves the grid
        // empty.
        TextAsset t = Resources.Load("Map/map" + mapId) as TextAsset;

        if (t != null)
        {
            JSONNode N = JSON.Parse(t.text);
            // Uses the first layer's data array, read row-major with NumColl entries per row.
            JSONArray data = N["layers"][0]["data"].AsArray;

            Vector2 tsp;
            int dem;
            for (int i = StartRow; i < NumRow; i++)
            { // 48 hàng
                for (int j = 0; j < NumColl; j++)
                { // 11 cột
                    // 0 means an empty cell and n stores ID n - 1. Example: value 3 at index 25
                    // gives row 2, column 3, ID 2.
                    dem = System.Convert.ToInt32((string)data[(i - StartRow) * NumColl + j]);
                    if (dem > 0)
                    {

                        if (i % 2 == 0) tsp.x = j * BallWidth;             //tạo hàng chẵn thì bắt đầu từ p(0y)
                        else tsp.x = j * BallWidth + BallWidth / 2;        //tạo hàng lẻ thì bắt đầu từ 1/2 ball

                        // Rows stack downward from InitPos.
                        tsp.y = -i * BallHeight;
                        Balls[i, j] = GetBall(tsp + InitPos);            // tạo ball
                        // Parity is stored on the ball because Check, CheckNoDown and the bomb
                        // pick diagonal columns from it.
                        Balls[i, j].IsOddRow = i % 2 != 0;
                        Balls[i, j].SetId(dem - 1, i, j);
                        // Map balls get live colliders at once so shots can hit them.
                        Balls[i, j].GetComponent<CircleCollider2D>().enabled = true;
                        // Counts the colour so GetTypeBall can offer it.
                        TypeBallCount[dem - 1]++;
                        ScoreLevel += 10;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns a ball from the prefab at a world position; removal code elsewhere pairs this with
    /// Recycle or DeleteBall2.
    /// </summary>
    private BallScript GetBall(Vector3 pos)
    {
        return BallPrefab.Spawn(pos, Quaternion.identity).GetComponent<BallScript>();
    }

    /// <summary>
    /// Only 3, 5 or 6 fill the list, with IDs 0 to n - 1; any other count leaves it empty.
    /// </summary>
    private void GetAllValueBall(int numTypeBall) // số loại ball
    {
        LsNumBall = new List<int>();
        switch (numTypeBall)
        {
            case 3:
                LsNumBall.Add(0);
                LsNumBall.Add(1);
                LsNumBall.Add(2);
                break;
            case 5:
                LsNumBall.Add(0);
                LsNumBall.Add(1);
                LsNumBall.Add(2);
                LsNumBall.Add(3);
                LsNumBall.Add(4);
                break;
            case 6:
                LsNumBall.Add(0);
                LsNumBall.Add(1);
                LsNumBall.Add(2);
                LsNumBall.Add(3);
                LsNumBall.Add(4);
                LsNumBall.Add(5);
                break;
        }
    }

    /// <summary>
    /// Picks a random listed colour and retries until TypeBallCount shows it on the board. The loop
    /// only exits when it finds such a colour, so callers need at least one listed colour with a
    /// nonzero count.
    /// </summary>
    private int GetTypeBall()
    {
        int a = UnityEngine.Random.Range(0, LsNumBall.Count);
        a = LsNumBall[a];

        while (TypeBallCount[a] == 0)
        {
            a = UnityEngine.Random.Range(0, LsNumBall.Count);
            a = LsNumBall[a];
        }
        return a;
    }
}
