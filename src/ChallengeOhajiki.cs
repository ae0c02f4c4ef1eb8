/*
 * Drives one colored piece on a 5×5 board. OnGUI turns mouse positions into cells with selectPos,
 * shows arrows for the directions the piece can slide, swaps arrow prefabs as the drag moves, and
 * on release sets a direction and calls Move. Update then calls Move every frame until
 * moveComplete is true again. A sliding piece stops beside the next piece in line and calls
 * HitOhajiki on it, so that piece moves on in turn. A struck piece with no landing cell removes
 * itself, or a piece ahead of it, from Q_Creator's board.
 */
using UnityEngine;

public class ChallengeOhajiki : MonoBehaviour {

    //getするときは使用しないように

    //FlickLines
    public GameObject FlickLine_BlueObj;
    /// <summary>
    /// Each color has two arrow prefabs. Start copies the pair for myColor into FlickLineObj and
    /// FlickLineCanObj, and every later arrow swap uses only those two copies, so changing these
    /// fields after Start has no effect on this piece.
    /// </summary>
    public GameObject FlickLineCan_BlueObj;
    public GameObject FlickLine_GreenObj;
    public GameObject FlickLineCan_GreenObj;
    public GameObject FlickLine_YellowObj;
    public GameObject FlickLineCan_YellowObj;
    public GameObject FlickLine_OrangeObj;
    public GameObject FlickLineCan_OrangeObj;
    public GameObject FlickLine_RedObj;
    public GameObject FlickLineCan_RedObj;
    public GameObject FlickLine_PurpleObj;
    public GameObject FlickLineCan_PurpleObj;

    /// <summary>
    /// Start reads this only once, to choose the sprite and arrow prefabs, so SetColor has to be
    /// called before Start runs. With the default Non the piece gets spNon and both arrow prefabs
    /// stay null.
    /// </summary>
    private Color myColor = Color.Non;
    private Direction direction = Direction.Stand;
    public float MoveSpeed = 1.0f;
    /// <summary>
    /// Inside this class the name Color means this enum and hides UnityEngine.Color, so any Unity
    /// color value here must be written with its full name.
    /// </summary>
    public enum Color { Blue, Green, Yellow, Orange, Red, Purple,Non };
    /// <summary>
    /// Stand means no flick is chosen. Move's first switch does nothing for it, and OnGUI only
    /// starts a move on release when the direction is not Stand.
    /// </summary>
    public enum Direction { Left, Right, Up, Down, Stand };
    //チャレンジの色
    public Sprite spBlue;
    public Sprite spGreen;
    public Sprite spYellow;
    public Sprite spOrange;
    public Sprite spRed;
    public Sprite spPurple;
    /// <summary>
    /// Start uses this for any myColor without a case of its own, which with this enum means only
    /// Non.
    /// </summary>
    public Sprite spNon;

    //フリックの指
    public GameObject FingerFlickObj;
    /// <summary>
    /// Fetched from fingerFlickObj each time it is needed, on release and when a move ends, rather
    /// than kept in step with it.
    /// </summary>
    private FingerFlick fingerFlick;
    /// <summary>
    /// The finger instance for the direction the drag currently chooses. Every Destroy of it is
    /// followed by setting this to null, so the null checks in OnGUI and Move tell whether one
    /// exists. Tutrial_ChangeAnimation never creates one.
    /// </summary>
    private GameObject fingerFlickObj;

    //上下左右のタップ判定に用いる
    private Vector2 fieldSize;

    //タップする前の用意されていたフリック方向
    private GameObject FlickLineObj;
    /// <summary>
    /// Prefab for an arrow that is shown but not selected. viewFlickLine spawns arrows from it,
    /// changeFlickLine turns a selected arrow back into it, and changeFlickLine_Can replaces it
    /// with FlickLineObj when the drag points its way.
    /// </summary>
    private GameObject FlickLineCanObj;

    //タップしたあとに用意されたフリック方向
    private GameObject leftViewFlickLineObj;
    /// <summary>
    /// One slot per direction, and null means no arrow is shown that way. viewFlickLine fills a
    /// slot only when it is null, the drag code replaces the object in place, and
    /// deleteViewFlickLine destroys and clears all four.
    /// </summary>
    private GameObject rightViewFlickLineObj;
    private GameObject upViewFlickLineObj;
    private GameObject downViewFlickLineObj;

    //タップしたかどうかの判定に用いる
    private bool choice = false;
    //タップした瞬間の場所
    private Vector2 tapPos = new Vector2();


    //おはじき自身の場所
    private Vector2 myPos = new Vector2();
    //移動した時に移動するはずの場所
    private Vector2 movePos = new Vector2();
    //なめらかな移動のために用いる
    private bool moveComplete = true;
    //移動演出に用いる
    private float moveDistance = 0f;

    //フリックされた
    private bool hit = false;
    //移動演出に用いる(矢印の数を決めるのに用いる)
    private int effectFlickBeforeCnt = 0;

    //オーディオ関係
    public AudioClip Flick0Clip;
    /// <summary>
    /// Flick0Clip plays when a flick is released, Flick1Clip when a flicked piece arrives, and
    /// Flick2Clip when a piece set moving by HitOhajiki arrives.
    /// </summary>
    public AudioClip Flick1Clip;
    public AudioClip Flick2Clip;
    /// <summary>
    /// All three clips go through this one AudioSource, so starting a new clip replaces whichever
    /// one is still playing.
    /// </summary>
    private AudioSource audioSource;

    //スクリプト
    private Q_Creator q_creator;
    /// <summary>
    /// Receives the trail effects that Move spawns along the path of a slide.
    /// </summary>
    private EffectManager effectManager;
    /// <summary>
    /// This piece's own destroy animation. Move starts it when a struck piece has an empty cell
    /// ahead and takes itself off the board; other pieces' animations are fetched from their own
    /// objects.
    /// </summary>
    private CH_DestroyAnimation destroyAnimation;

    //まわりのおはじきを格納するための（仮の）配列
    private GameObject[,] stageOhajikiObj_tmp = new GameObject[5, 5];

    //チュートリアルにしか用いない
    private Finger_Tutrial finger_Tutrial;

    //Q番号
    private int q_Number;

    /// <summary>
    /// Handles input only while no move is running, so a piece cannot be flicked again mid-slide.
    /// MouseDown on this piece shows arrows and records the tap cell. MouseDrag compares the
    /// current cell with that cell to choose at most one direction. MouseUp clears the arrows and
    /// starts the move if a direction is still chosen.
    /// </summary>
    void OnGUI() {
        // タップ判定
        if (moveComplete) {
            // タップした瞬間
            if (Event.current.type == EventType.MouseDown) {
                // クリック位置をワールド座標系へ変換
                Vector2 tapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // クリックした位置にあるすべてのオブジェクトを取得
                Collider2D[] collition2d = Physics2D.OverlapPointAll(tapPoint);

                // タップした対象だった時
                if (collition2d.Length > 0) {
                    // This loop variable hides the bool field named hit, so inside the loop hit is
                    // the collider and the field is not touched.
                    foreach (Collider2D hit in collition2d) {
                        // There is no break, so if this object has several colliders at the tap
                        // point the body runs once per collider. viewFlickLine only fills empty
                        // slots, so the repeats add no duplicate arrows.
                        if (hit.gameObject == this.gameObject) {
                            // クリックした時の演出
                            choice = true;
                            // tapPos holds grid indices from selectPos, not world units. The drag
                            // code compares only against it, so it marks which cell the drag
                            // started from.
                            tapPos = selectPos (tapPoint);
                            viewFlickLine ();
                        }
                    }
                }
            }

            // フリック中の処理
            if (choice) {
                if (Event.current.type == EventType.MouseDrag) {
                    Vector2 dragPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                    // 色の設定
                    Vector2 selPos = selectPos (dragPos);
                    // These are fresh copies of the transform on each drag event, so the finger
                    // offsets below never build up across events.
                    Vector3 position = this.gameObject.transform.position;
                    Quaternion rote = this.gameObject.transform.rotation;

                    if (leftViewFlickLineObj != null) {
                        // Left is chosen only while the drag stays in the tap's row, in any column
                        // to its left. Example: a tap on cell (2,2) dragged to (0,2) chooses Left,
                        // while a drag to (1,3) chooses nothing and reverts this arrow.
                        if (selPos.x < tapPos.x && selPos.y == tapPos.y) {
                            // The returned object must be stored, since the old arrow may have
                            // been destroyed and replaced.
                            leftViewFlickLineObj = changeFlickLine_Can (leftViewFlickLineObj);
                            // 別の向きの指は消して、この向きの指を出し直す
                            if (fingerFlickObj != null && direction != Direction.Left) {
                                // This is needed because the branches run in the order left,
                                // right, up, down. When the drag goes from Right straight to Left,
                                // this branch runs before the right one, whose else path would
                                // then no longer see Right and would leave the old finger alive.
                                Destroy (fingerFlickObj);
                                fingerFlickObj = null;
                            }
                            direction = Direction.Left;

                            // The finger is created once per chosen direction. Dragging back out
                            // of the line destroys it in the else branch below.
                            if (fingerFlickObj == null) {
                                //FlickLineまでは無限大に飛んで行くので、指の演出
                                position.x += 0.48f;
                                // The finger sits half a cell (0.48, half the 0.96 cell spacing)
                                // on the side opposite the flick, turned toward it. Each other
                                // branch mirrors this with its own offset and angle.
                                rote = Quaternion.Euler(0, 0, 90);
                                fingerFlickObj = (GameObject)Instantiate(FingerFlickObj, position, rote);
                            }
                        } else {
                            // The arrow is reverted whenever the drag is not in this direction.
                            // The call only replaces objects tagged FlickLine.
                            leftViewFlickLineObj = changeFlickLine (leftViewFlickLineObj);

                            // Only the direction that was chosen clears itself, so leaving one
                            // line never wipes a choice that another branch made in this same
                            // event.
                            if(direction == Direction.Left) {
                                direction = Direction.Stand;
                                Destroy (fingerFlickObj);
                                fingerFlickObj = null;
                            }
                        }
                    }
                    // Right, Up and Down repeat the Left logic with the comparison and the finger
                    // offset mirrored.
                    if (rightViewFlickLineObj != null) {
                        if (selPos.x > tapPos.x && selPos.y == tapPos.y) {
                            rightViewFlickLineObj = changeFlickLine_Can (rightViewFlickLineObj);
                            // 別の向きの指は消して、この向きの指を出し直す
                            if (fingerFlickObj != null && direction != Direction.Right) {
                                Destroy (fingerFlickObj);
                                fingerFlickObj = null;
                            }
                            direction = Direction.Right;

                            if (fingerFlickObj == null) {
                                //FlickLineまでは無限大に飛んで行くので、指の演出
                                position.x -= 0.48f;
                                rote = Quaternion.Euler(0, 0, 270);
                                fingerFlickObj = (GameObject)Instantiate(FingerFlickObj, position, rote);
                            }
                        } else {
                            rightViewFlickLineObj = changeFlickLine (rightViewFlickLineObj);

                            if(direction == Direction.Right) {
                                direction = Direction.Stand;
                                Destroy (fingerFlickObj);
                                fingerFlickObj = null;
                            }
                        }
                    }
                    if (upViewFlickLineObj != null) {
                        if (selPos.y > tapPos.y && selPos.x == tapPos.x) {
                            upViewFlickLineObj = changeFlickLine_Can (upViewFlickLineObj);
                            // 別の向きの指は消して、この向きの指を出し直す
                            if (fingerFlickObj != null && direction != Direction.Up) {
                                Destroy (fingerFlickObj);
                                fingerFlickObj = null;
                            }
                            direction = Direction.Up;

                            if (fingerFlickObj == null) {
                                //FlickLineまでは無限大に飛んで行くので、指の演出
                                position.y -= 0.48f;
                                rote = Quaternion.Euler(0, 0, 0);
                                fingerFlickObj = (GameObject)Instantiate(FingerFlickObj, position, rote);
                            }
                        } else {
                            upViewFlickLineObj = changeFlickLine (upViewFlickLineObj);

                            if(direction == Direction.Up) {
                                direction = Direction.Stand;
                                Destroy (fingerFlickObj);
                                fingerFlickObj = null;
                            }
                        }
                    }
                    if (downViewFlickLineObj != null) {
                        if (selPos.y < tapPos.y && selPos.x == tapPos.x) {
                            downViewFlickLineObj = changeFlickLine_Can (downViewFlickLineObj);
                            // 別の向きの指は消して、この向きの指を出し直す
                            if (fingerFlickObj != null && direction != Direction.Down) {
                                Destroy (fingerFlickObj);
                                fingerFlickObj = null;
                            }
                            direction = Direction.Down;

                            if (fingerFlickObj == null) {
                                //FlickLineまでは無限大に飛んで行くので、指の演出
                                position.y += 0.48f;
                                rote = Quaternion.Euler(0, 0, 180);
                                fingerFlickObj = (GameObject)Instantiate(FingerFlickObj, position, rote);
                            }
                        } else {
                            downViewFlickLineObj = changeFlickLine (downViewFlickLineObj);

                            if(direction == Direction.Down) {
                                direction = Direction.Stand;
                                Destroy (fingerFlickObj);
                                fingerFlickObj = null;
                            }
                        }
                    }
                }

                // クリック・フリックの終了時の処理
                if (Event.current.type == EventType.MouseUp) {
                    // Release always ends the tap and removes the arrows, whether or not a
                    // direction was chosen.
                    choice = false;
                    deleteViewFlickLine ();

                    if (direction != Direction.Stand) {
                        PlayAudioFlick0 ();
                        // moveComplete must be false before Move runs. Move's switch only acts on
                        // an unfinished move, and Update keeps calling Move while the flag stays
                        // false.
                        moveComplete = false;
                        // This first step runs inside the input event; later steps come from
                        // Update.
                        Move ();

                        //最初はFlickLineに無限に飛んで行っているのでそれはFlickLine_CanになったときにFalse
                        if (fingerFlickObj != null) {//チュートリアルの時はNullになる
                            // A finger exists only if the drag ended on a chosen line. Move's end
                            // block later deletes it through DeleteFingerFlick.
                            fingerFlick = fingerFlickObj.GetComponent<FingerFlick> ();
                            fingerFlick.ChangeSprite ();
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Swaps an arrow tagged FlickLine_Can for an instance of FlickLineObj at the same position and
    /// rotation, and destroys the old arrow. Any other arrow comes back unchanged. Callers must
    /// store the return value in place of the argument.
    /// </summary>
    GameObject changeFlickLine_Can (GameObject DirectionObj){
        GameObject tmpObj = DirectionObj;
        if (DirectionObj.tag == "FlickLine_Can") {
            tmpObj = (GameObject)Instantiate (FlickLineObj, DirectionObj.transform.position, DirectionObj.transform.rotation);
            Destroy (DirectionObj);
        }
        return tmpObj;
    }
    /// <summary>
    /// The reverse swap: an arrow tagged FlickLine becomes an instance of FlickLineCanObj, and
    /// anything else is returned as it is. The result again replaces the caller's reference.
    /// </summary>
    GameObject changeFlickLine (GameObject DirectionObj){
        GameObject tmpObj = DirectionObj;
        if (DirectionObj.tag == "FlickLine") {
            tmpObj = (GameObject)Instantiate (FlickLineCanObj, DirectionObj.transform.position, DirectionObj.transform.rotation);
            Destroy (DirectionObj);
        }
        return tmpObj;
    }

    //主にインターフェースで使われる
	public bool GetMoveComplete(){
		// This is false from the release of a flick, or from HitOhajiki, until Move reaches its
		// end block, and OnGUI ignores input in the meantime.
		return moveComplete;
	}

    //チュートリアルで用いる
    //タップ中に矢印の選択を変える
    public void Tutrial_ChangeAnimation(Vector3 startPosition,Vector3 dragPositon){

        // Makes the same arrow choice as OnGUI's drag branch, but from given positions and without
        // setting direction or creating a finger, so it only changes which arrow is shown.
        Vector2 startPos = selectPos (startPosition);
        Vector2 selPos = selectPos (dragPositon);

        if (leftViewFlickLineObj != null) {
            if (selPos.x < startPos.x && selPos.y == startPos.y) {
                leftViewFlickLineObj = changeFlickLine_Can (leftViewFlickLineObj);
            } else {
                leftViewFlickLineObj = changeFlickLine (leftViewFlickLineObj);
            }

        }
        if (rightViewFlickLineObj != null) {
            if (selPos.x > startPos.x && selPos.y == startPos.y) {
                rightViewFlickLineObj = changeFlickLine_Can (rightViewFlickLineObj);
            } else {
                rightViewFlickLineObj = changeFlickLine (rightViewFlickLineObj);
            }

        }
        if (upViewFlickLineObj != null) {
            if (selPos.y > startPos.y && selPos.x == startPos.x) {
                upViewFlickLineObj = changeFlickLine_Can (upViewFlickLineObj);
            } else {

                upViewFlickLineObj = changeFlickLine (upViewFlickLineObj);
            }

        }
        if (downViewFlickLineObj != null) {
            if (selPos.y < startPos.y && selPos.x == startPos.x) {
                downViewFlickLineObj = changeFlickLine_Can (downViewFlickLineObj);
            } else {
                downViewFlickLineObj = changeFlickLine (downViewFlickLineObj);
            }

        }

    }

    //矢印を削除する
    public void EndTutrial() {
        // Clears the tap state and the arrows and resets direction to Stand, so no move can start
        // from the tutorial state.
        choice = false;
        deleteViewFlickLine ();
        direction = Direction.Stand;
    }

    //チュートリアルの始まりに矢印を表示する
    public void PlayTutrial(){
        // Shows the same arrows a real tap would, using the current board from Q_Creator.
        viewFlickLine ();
    }

    //何色か分からない
    public Color GetColor(){
        return myColor;
    }
    
    //色変更する時に用いる
    public void SetColor(Color set){
        // This takes effect only if it is called before Start, which reads myColor once.
        myColor = set;
    }

    //残りのおはじきを減らす
    public void ReduceOhajiki(){
        // Passes this piece's question number, which Start read from Q_Creator, back to Q_Creator.
        q_creator.ReduceLeftOhajiki (q_Number);
    }

    //主にエフェクトスクリプトで使われる
    public Direction GetDirection() {
        // Holds Left, Right, Up or Down while a move is in progress and Stand once it ends. Move
        // also sets it on a piece it absorbs.
        return direction;
    }

    //主に他のおはじきスクリプトで使われる
    public Vector2 GetPos(){
        return myPos;
    }
    /// <summary>
    /// Sets the grid cell as (x = column, y = row) without moving the transform. Move indexes the
    /// board as [y, x] and computes the sliding coordinate as (index - 2) * 0.96 from myPos, so
    /// this should match where the transform is.
    /// </summary>
    public void SetPos(Vector2 pos) {
        myPos = pos;
    }
    //破壊されるときに呼ばれる
    public void HitOhajiki(Direction dir){
        // Another piece calls this when it lands beside this one. Setting moveComplete to false
        // makes this piece's Update call Move on the following frames in the given direction. hit
        // selects the struck-piece rules there: the Flick2Clip sound, or removing a piece when
        // there is no landing cell.
        hit = true;
        moveComplete = false;
        direction = dir;
    }

    void PlayAudioFlick0() {
        audioSource.clip = Flick0Clip;
        audioSource.Play ();
    }
    void PlayAudioFlick1() {
        audioSource.clip = Flick1Clip;
        audioSource.Play ();
    }
    void PlayAudioFlick2() {
        audioSource.clip = Flick2Clip;
        audioSource.Play ();
    }

    /// <summary>
    /// Refills the object cache from Q_Creator for every cell that the given array marks as
    /// occupied, and nulls the others, so Move can reach the piece it just ran into.
    /// </summary>
    void getStageOhajikiObj (bool [,] stageInfo_tmp){
        //周りのおはじきを格納!!
        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < 5; j++) {
                if(stageInfo_tmp[i,j]){
                    stageOhajikiObj_tmp[i,j] = q_creator.GetOhajikiObj (i, j);
                }else{
                    stageOhajikiObj_tmp[i,j] = null;
                }
            }
        }
    }

    //移動時の索敵も兼ねる
    public void Move () {
        //q_creatorにストされているステージの配列（おはじきが置いてある時）
        bool[,] stageOhajikiInfo_tmp = q_creator.Get_QInfo ();

        //おはじきの移動先に用いる
        Vector2 position = new Vector2 ();

        //まわりのおはじきやマスの情報を仮想的に受け取る
        bool nextField;
        // These hold whether the first and second cells ahead are occupied. Only the struck-piece
        // branch uses them, when the piece cannot slide.
        bool nextnextField;

        // 自身の座標を取得
        position.x = this.gameObject.transform.position.x;
        // Both axes start from the transform, and each case below rewrites only the axis it moves
        // along.
        position.y = this.gameObject.transform.position.y;

        //移動器具
        nextField = false;
        nextnextField = false;

        // moveDistance counts world units travelled in this move. It grows on every call, whether
        // or not the piece is actually sliding, and it also drives the trail effect below.
        moveDistance += Time.deltaTime * MoveSpeed;

        // 盤から飛び出したおはじき (q_creator にもういない) は盤を動かさない
        if (!moveComplete && q_creator.GetOhajikiObj ((int)myPos.y, (int)myPos.x) == this.gameObject) {
            switch (direction) {
                // 左移動の場合
            case Direction.Left:
                // checkLineLeft also sets movePos to the landing cell, or back to myPos when it
                // returns false, so this test must come before movePos is read.
                if (checkLineLeft (stageOhajikiInfo_tmp)) {//おはじきの追突先に障害物なし
                    // The piece keeps sliding while it has covered fewer cells than remain.
                    // Example: myPos.x 4 and movePos.x 1 give 3 cells, so the slide lasts until
                    // moveDistance reaches 2.88 units.
                    if (myPos.x - movePos.x > moveDistance / 0.96f) {
                        // Cell centres sit at (index - 2) * 0.96. In the example this starts at
                        // 1.92 and reaches -0.96, the centre of cell 1, when moveDistance is 2.88.
                        position.x = (myPos.x - 2) * 0.96f - moveDistance;
                        this.gameObject.transform.position = position;
                    } else {
                        if (hit) {
                            PlayAudioFlick2 ();
                        } else {
                            PlayAudioFlick1 ();
                        }
                        moveComplete = true;
                        //保管場所の取得→設置→再設置
                        GameObject tmpOhajiki = q_creator.GetOhajikiObj ((int)myPos.y, (int)myPos.x);
                        // This moves the object from the old cell to the landing cell in
                        // Q_Creator's object grid. The occupancy array is updated later, in the
                        // end block.
                        q_creator.SetOhajikiObj (null, (int)myPos.y, (int)myPos.x);
                        q_creator.SetOhajikiObj (tmpOhajiki, (int)movePos.y, (int)movePos.x);
                        // The local occupancy array still shows this piece at myPos, but it marks
                        // the hit cell, just beyond movePos, as occupied, so that cell's object is
                        // in the cache.
                        getStageOhajikiObj (stageOhajikiInfo_tmp);
                        // This passes the motion on: the piece just left of the landing cell
                        // starts its own Left move on its next Update.
                        stageOhajikiObj_tmp [(int)movePos.y, (int)movePos.x - 1].GetComponent<ChallengeOhajiki> ().HitOhajiki (Direction.Left);
                    }
                } else if (hit) {
                //おはじきに移動場所障害物あり

                    // 1マス先をチェック
                    if (0 <= myPos.x - 1 && myPos.x - 1 < 5) {
                        // Only a struck piece whose path check failed reaches this point. That
                        // happens when the adjacent cell is occupied or when no piece lies further
                        // along the row.
                        nextField = stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x - 1];
                    } else {
                        nextField = false;
                    }
                    // 1マス先にマスがあった時
                    if (nextField) {
                        // 2マス先をチェック
                        if (0 <= myPos.x - 2 && myPos.x - 2 < 5) {
                            nextnextField = stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x - 2];
                        } else {
                            nextnextField = false;
                        }

                        // 2マス先にマスがあった時
                        if (nextnextField) {
                            // With pieces in both cells ahead, the one two cells away is removed
                            // and this piece stays where it is. moveComplete sends it through the
                            // end block, which keeps its own cell occupied.
                            moveComplete = true;
                            GameObject tmpOhajiki = q_creator.GetOhajikiObj ((int)myPos.y, (int)myPos.x - 2);
                            //演出（吸い取られるためだが、不可視になるようにする）
                            tmpOhajiki.GetComponent<ChallengeOhajiki> ().direction = Direction.Left;
                            // direction is private, but it can be set here because the target is
                            // the same class. Setting it means anything that reads that piece's
                            // GetDirection sees the direction of the hit.
                            tmpOhajiki.GetComponent<CH_DestroyAnimation> ().OnDestroy ();
                            // 2マス先のおはじきを吸収するので、そのマスを空に
                            q_creator.SetOhajikiObj (null, (int)myPos.y, (int)myPos.x - 2);
                            // Both Q_Creator's object grid and the local occupancy copy are
                            // cleared. The copy reaches Q_Creator through Set_QInfo in the end
                            // block.
                            stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x - 2] = false;
                        } else { //吸収するものがもういない
                            moveComplete = true;
                            // Only the adjacent cell is occupied, so that piece is removed
                            // instead.
                            GameObject tmpOhajiki = q_creator.GetOhajikiObj ((int)myPos.y, (int)myPos.x - 1);
                            tmpOhajiki.GetComponent<ChallengeOhajiki> ().direction = Direction.Left;
                            tmpOhajiki.GetComponent<CH_DestroyAnimation> ().OnDestroy ();
                            // 1マス先のおはじきを吸収するので、そのマスを空に
                            q_creator.SetOhajikiObj (null, (int)myPos.y, (int)myPos.x - 1);
                            stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x - 1] = false;
                        } 
                    } else { //吸収できないわけではないが正直イミフ
                        //保管されていたステージ情報からそのマスを消す
                        q_creator.SetOhajikiObj (null, (int)myPos.y, (int)myPos.x);
                        // With nothing adjacent, this piece has no landing cell and removes
                        // itself. moveComplete stays false, so the end block and Set_QInfo are
                        // skipped here. Update keeps calling Move, and the guard above now stops
                        // each call before the switch.
                        stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x] = false;
                        destroyAnimation.OnDestroy ();
                    }
                }
                break;

                // 右移動の場合
            case Direction.Right:
                // Right, Up and Down mirror the Left case: the same three outcomes, with the index
                // arithmetic and the sign flipped.
                if (checkLineRight (stageOhajikiInfo_tmp)) {
                    if (movePos.x - myPos.x > moveDistance / 0.96f) {
                        // Example: myPos.x 0 with movePos.x 3 starts at -1.92 and snaps to 0.96
                        // once moveDistance reaches 2.88.
                        position.x = (myPos.x - 2) * 0.96f + moveDistance;
                        this.gameObject.transform.position = position;
                    } else {
                        if (hit) {
                            PlayAudioFlick2 ();
                        } else {
                            PlayAudioFlick1 ();
                        }
                        moveComplete = true;
                        //保管場所の取得→設置→再設置
                        GameObject tmpOhajiki = q_creator.GetOhajikiObj ((int)myPos.y, (int)myPos.x);
                        q_creator.SetOhajikiObj (null, (int)myPos.y, (int)myPos.x);
                        q_creator.SetOhajikiObj (tmpOhajiki, (int)movePos.y, (int)movePos.x);
                        getStageOhajikiObj (stageOhajikiInfo_tmp);
                        // The piece that was hit lies just right of the landing cell.
                        stageOhajikiObj_tmp [(int)movePos.y, (int)movePos.x + 1].GetComponent<ChallengeOhajiki> ().HitOhajiki (Direction.Right);
                    }
                } else if (hit) {

                    // 1マス先をチェック
                    if (0 <= myPos.x + 1 && myPos.x + 1 < 5) {
                        nextField = stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x + 1];
                    } else {
                        nextField = false;
                    }
                    // 1マス先にマスがあった時
                    if (nextField) {
                        // 2マス先をチェック
                        if (0 <= myPos.x + 2 && myPos.x + 2 < 5) {
                            nextnextField = stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x + 2];
                        } else {
                            nextnextField = false;
                        }

                        // 2マス先にマスがあった時
                        if (nextnextField) {
                            moveComplete = true;
                            GameObject tmpOhajiki = q_creator.GetOhajikiObj ((int)myPos.y, (int)myPos.x + 2);
                            tmpOhajiki.GetComponent<ChallengeOhajiki> ().direction = Direction.Right;
                            tmpOhajiki.GetComponent<CH_DestroyAnimation> ().OnDestroy ();
                            // 2マス先のおはじきを吸収するので、そのマスを空に
                            q_creator.SetOhajikiObj (null, (int)myPos.y, (int)myPos.x + 2);
                            stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x + 2] = false;
                        } else { //吸収するものがもういない
                            moveComplete = true;
                            GameObject tmpOhajiki = q_creator.GetOhajikiObj ((int)myPos.y, (int)myPos.x + 1);
                            tmpOhajiki.GetComponent<ChallengeOhajiki> ().direction = Direction.Right;
                            tmpOhajiki.GetComponent<CH_DestroyAnimation> ().OnDestroy ();
                            // 1マス先のおはじきを吸収するので、そのマスを空に
                            q_creator.SetOhajikiObj (null, (int)myPos.y, (int)myPos.x + 1);
                            stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x + 1] = false;
                        } 
                    } else { //吸収できないわけではないが正直イミフ
                        //保管されていたステージ情報からそのマスを消す
                        q_creator.SetOhajikiObj (null, (int)myPos.y, (int)myPos.x);
                        stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x] = false;
                        destroyAnimation.OnDestroy ();
                    }
                }
                break;

                // 上移動の場合
            case Direction.Up:
                if (checkLineUp (stageOhajikiInfo_tmp)) {
                    if (movePos.y - myPos.y > moveDistance / 0.96f) {
                        // Row indices grow upward, as they do in select, so Up adds to the world
                        // y.
                        position.y = (myPos.y - 2) * 0.96f + moveDistance;
                        this.gameObject.transform.position = position;
                    } else {
                        if (hit) {
                            PlayAudioFlick2 ();
                        } else {
                            PlayAudioFlick1 ();
                        }
                        moveComplete = true;
                        //保管場所の取得→設置→再設置
                        GameObject tmpOhajiki = q_creator.GetOhajikiObj ((int)myPos.y, (int)myPos.x);
                        q_creator.SetOhajikiObj (null, (int)myPos.y, (int)myPos.x);
                        q_creator.SetOhajikiObj (tmpOhajiki, (int)movePos.y, (int)movePos.x);
                        getStageOhajikiObj (stageOhajikiInfo_tmp);
                        // The struck piece is one row above the landing cell.
                        stageOhajikiObj_tmp [(int)movePos.y + 1, (int)movePos.x].GetComponent<ChallengeOhajiki> ().HitOhajiki (Direction.Up);
                    }
                }
                else if (hit) {

                // 1マス先をチェック
                    if (0 <= myPos.y + 1 && myPos.y + 1 < 5) {
                        nextField = stageOhajikiInfo_tmp [(int)myPos.y + 1, (int)myPos.x];
                    } else {
                        nextField = false;
                    }
                // 1マス先にマスがあった時
                    if (nextField) {
                        // 2マス先をチェック
                        if (0 <= myPos.y + 2 && myPos.y + 2 < 5) {
                            nextnextField = stageOhajikiInfo_tmp [(int)myPos.y + 2, (int)myPos.x];
                        } else {
                            nextnextField = false;
                        }

                    // 2マス先にマスがあった時
                        if (nextnextField) {
                            moveComplete = true;
                            GameObject tmpOhajiki = q_creator.GetOhajikiObj ((int)myPos.y + 2, (int)myPos.x);
                            tmpOhajiki.GetComponent<ChallengeOhajiki> ().direction = Direction.Up;
                            tmpOhajiki.GetComponent<CH_DestroyAnimation> ().OnDestroy ();
                            // 2マス先のおはじきを吸収するので、そのマスを空に
                            q_creator.SetOhajikiObj (null, (int)myPos.y + 2, (int)myPos.x);
                            stageOhajikiInfo_tmp [(int)myPos.y + 2, (int)myPos.x] = false;
                        } else { //吸収するものがもういない
                            moveComplete = true;
                            GameObject tmpOhajiki = q_creator.GetOhajikiObj ((int)myPos.y + 1, (int)myPos.x);
                            tmpOhajiki.GetComponent<ChallengeOhajiki> ().direction = Direction.Up;
                            tmpOhajiki.GetComponent<CH_DestroyAnimation> ().OnDestroy ();
                            // 1マス先のおはじきを吸収するので、そのマスを空に
                            q_creator.SetOhajikiObj (null, (int)myPos.y + 1, (int)myPos.x);
                            stageOhajikiInfo_tmp [(int)myPos.y + 1, (int)myPos.x] = false;
                        } 
                    } else { //吸収できないわけではないが正直イミフ
                        //保管されていたステージ情報からそのマスを消す
                        q_creator.SetOhajikiObj (null, (int)myPos.y, (int)myPos.x);
                        stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x] = false;
                        destroyAnimation.OnDestroy ();
                    }
                }
                break;

                // 下移動の場合
            case Direction.Down:
                if (checkLineDown (stageOhajikiInfo_tmp)) {
                    if (myPos.y - movePos.y > moveDistance / 0.96f) {
                        position.y = (myPos.y - 2) * 0.96f - moveDistance;
                        this.gameObject.transform.position = position;
                    } else {
                        if (hit) {
                            PlayAudioFlick2 ();
                        } else {
                            PlayAudioFlick1 ();
                        }
                        moveComplete = true;
                        //保管場所の取得→設置→再設置
                        GameObject tmpOhajiki = q_creator.GetOhajikiObj ((int)myPos.y, (int)myPos.x);
                        q_creator.SetOhajikiObj (null, (int)myPos.y, (int)myPos.x);
                        q_creator.SetOhajikiObj (tmpOhajiki, (int)movePos.y, (int)movePos.x);
                        getStageOhajikiObj (stageOhajikiInfo_tmp);
                        // Here the struck piece is one row below the landing cell.
                        stageOhajikiObj_tmp [(int)movePos.y - 1, (int)movePos.x].GetComponent<ChallengeOhajiki> ().HitOhajiki (Direction.Down);
                    }
                }
                else if (hit) {

                // 1マス先をチェック
                    if (0 <= myPos.y - 1 && myPos.y - 1 < 5) {
                        nextField = stageOhajikiInfo_tmp [(int)myPos.y - 1, (int)myPos.x];
                    } else {
                        nextField = false;
                    }
                // 1マス先にマスがあった時
                    if (nextField) {
                        // 2マス先をチェック
                        if (0 <= myPos.y - 2 && myPos.y - 2 < 5) {
                            nextnextField = stageOhajikiInfo_tmp [(int)myPos.y - 2, (int)myPos.x];
                        } else {
                            nextnextField = false;
                        }

                    // 2マス先にマスがあった時
                        if (nextnextField) {
                            moveComplete = true;
                            GameObject tmpOhajiki = q_creator.GetOhajikiObj ((int)myPos.y - 2, (int)myPos.x);
                            tmpOhajiki.GetComponent<ChallengeOhajiki> ().direction = Direction.Down;
                            tmpOhajiki.GetComponent<CH_DestroyAnimation> ().OnDestroy ();
                            // 2マス先のおはじきを吸収するので、そのマスを空に
                            q_creator.SetOhajikiObj (null, (int)myPos.y - 2, (int)myPos.x);
                            stageOhajikiInfo_tmp [(int)myPos.y - 2, (int)myPos.x] = false;
                        } else { //吸収するものがもういない
                        //Moveされたおはじきに、演出が付け加えられる！！
                            moveComplete = true;
                            GameObject tmpOhajiki = q_creator.GetOhajikiObj ((int)myPos.y - 1, (int)myPos.x);
                            tmpOhajiki.GetComponent<ChallengeOhajiki> ().direction = Direction.Down;
                            tmpOhajiki.GetComponent<CH_DestroyAnimation> ().OnDestroy ();
                        // 1マス先のおはじきを吸収するので、そのマスを空に
                            q_creator.SetOhajikiObj (null, (int)myPos.y - 1, (int)myPos.x);
                            stageOhajikiInfo_tmp [(int)myPos.y - 1, (int)myPos.x] = false;
                        } 
                    } else { //吸収できないわけではないが正直イミフ
                    //保管されていたステージ情報からそのマスを消す
                    	//!演出が打ち出される！！
                        q_creator.SetOhajikiObj (null, (int)myPos.y, (int)myPos.x);
                        stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x] = false;
                        destroyAnimation.OnDestroy ();
                    }
                }
            break;

            //矢印が変化したとき用
            case Direction.Stand:
                break;

            default:
                // Only a value outside the enum's names can reach this, since all five directions
                // have cases.
                Debug.Log ("MoveDirectionError");
                break;

            }
        }

        //演出
        if (moveDistance >= 0.32f * effectFlickBeforeCnt + 1.0f) {
            // Trail effects spawn at fixed distances from the starting cell: first at 1.0 unit,
            // then every 0.32 units more. Example: leaving cell x 4 to the left, the first lands
            // at 1.92 - 1.0 = 0.92 and the second at 0.60. At most one spawns per call, so after a
            // long frame they catch up one call at a time.
            Vector2 flickBeforePosition = new Vector2 ((myPos.x - 2) * 0.96f, (myPos.y - 2) * 0.96f);
            
            //移動器具
            float pos = 0.32f * effectFlickBeforeCnt + 1.0f;

            // With direction Stand the default case logs, no offset is applied, and the effect is
            // placed on the starting cell itself.
            switch (direction) {
            case Direction.Left:
                flickBeforePosition.x = flickBeforePosition.x - pos;
                break;
            case Direction.Right:
                flickBeforePosition.x = flickBeforePosition.x + pos;
                break;
            case Direction.Up:
                flickBeforePosition.y = flickBeforePosition.y + pos;
                break;
            case Direction.Down:
                flickBeforePosition.y = flickBeforePosition.y - pos;
                break;
            default:
                Debug.Log ("error");
                break;
            }
            effectManager.FlickBefore(flickBeforePosition, direction);

            // Raising the count moves the next threshold on, so each distance is used once per
            // move.
            effectFlickBeforeCnt++;
        }


        //  移動が終了したとき
        if (moveComplete) {

            //演出スクリプト用にそこにもおはじきはないよー
            stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x] = false;
            // Clearing before setting matters when movePos equals myPos, as it does after an
            // absorb: the cell ends up occupied.
            stageOhajikiInfo_tmp [(int)movePos.y, (int)movePos.x] = true;
            // This is the only place in this class that writes occupancy back to Q_Creator.
            q_creator.Set_QInfo (stageOhajikiInfo_tmp);

            // Snapping to the exact cell centre removes any overshoot from the last slide step.
            position = new Vector2 ((movePos.x - 2) * 0.96f, (movePos.y - 2) * 0.96f);
            this.gameObject.transform.position = position;



            // From here on myPos is the landing cell, so the next move and CheckCanFlick start
            // from it.
            myPos = movePos;
            direction = Direction.Stand;

            moveComplete = true;
            // Resetting these returns the piece to its idle state, so any later HitOhajiki starts
            // a fresh move from zero.
            moveDistance = 0.0f;
            effectFlickBeforeCnt = 0;
            hit = false;

            // In this class a finger is only created for a player flick, so a piece moved by
            // HitOhajiki alone has none.
            if(fingerFlickObj != null) {

                fingerFlick = fingerFlickObj.GetComponent<FingerFlick>();
                fingerFlick.DeleteFingerFlick();
            }
            fingerFlickObj = null;
        }
    }


    //渡された座標が５×５のどのマスに位置するかを判定する
    float select(float tatchingPosition) {
        
        // Maps one world coordinate to a cell index from 0 to 4, or to -1 or 5 for positions at or
        // beyond either edge. The bands are symmetric about 0, so the board centre is taken to be
        // at world 0.
        float selectNum = 0.0f;

        // Example: a field 4.8 wide gives halfCell 0.48, so each cell is 0.96 wide. Then 0.5 falls
        // in cell 3, -0.5 in cell 1, and -2.5 gives -1.
        float halfCell = fieldSize.x / 10f;

        if (tatchingPosition <= -(halfCell * 5f)) {
            selectNum = -1f;// デフォルトの判定外の位置
        }

        if (tatchingPosition > -(halfCell * 5f) && tatchingPosition <= -(halfCell * 3f)) {
            selectNum = 0f;
        }

        if (tatchingPosition > -(halfCell * 3f) && tatchingPosition <= -(halfCell)) {
            selectNum = 1f;
        }

        // The centre cell is open at both ends. -halfCell itself falls in cell 1 and +halfCell in
        // cell 3.
        if (tatchingPosition < (halfCell) && tatchingPosition > -(halfCell)) {
            selectNum = 2f;
        }

        if (tatchingPosition >= (halfCell) && tatchingPosition < (halfCell * 3f)) {
            selectNum = 3f;
        }

        if (tatchingPosition >= (halfCell * 3f) && tatchingPosition < (halfCell * 5f)) {
            selectNum = 4f;
        }

        if (tatchingPosition >= (halfCell * 5f)) {
            selectNum = 5f;
        }

        // 区画座標を返却
        return selectNum;
    }

    //インターフェースに使われる
    Vector2 selectPos(Vector2 tatchingPosition) {
        // Both axes go through select, which scales by fieldSize.x only, so rows are taken to be
        // as tall as columns are wide.
        Vector2 selectedPosition = new Vector2 ();

        selectedPosition.x = select (tatchingPosition.x);
        selectedPosition.y = select (tatchingPosition.y);

        return selectedPosition;
    }

    //おはじきの移動判定に用いる
    bool checkLineLeft (bool[,] stageInfo_tmp){
        // Finds where a Left slide would stop. The adjacent cell must be empty and some piece must
        // lie further left, and the slide lands in the cell just right of the nearest such piece.
        // Otherwise it returns false and leaves movePos equal to myPos. It overwrites movePos even
        // when it is called only as a test.
        bool check = false;

        //移動場所判断基準
        movePos = myPos;

        //すぐとなり
        int nextField = (int)myPos.x - 1;
        // An occupied adjacent cell blocks the flick outright. On column 0 the bounds check keeps
        // the index from being read.
        if (nextField >= 0 && nextField < 5 && stageInfo_tmp [(int)myPos.y, (int)myPos.x - 1] == true) {
            return check;
        } else {
            // The search starts two cells away because the adjacent cell is already known to be
            // empty.
            for (int i = (int)myPos.x - 2; i >= 0; i--) {
                if (stageInfo_tmp [(int)myPos.y, i] == true) {
                    check = true;
                    // Example: a row of [piece, empty, empty, empty, this] gives i = 0 and
                    // movePos.x = 1.
                    movePos = new Vector2 (i + 1f, (int)myPos.y);
                    return check;
                }
            }
            // If no piece lies further left, the slide would leave the board, and this check
            // reports that as not allowed.
            return check;
        }
    }

    //おはじきの移動判定に用いる
    bool checkLineRight (bool[,] stageInfo_tmp){
        // Mirror of checkLineLeft toward higher columns.
        bool check = false;

        //移動場所判断基準
        movePos = myPos;

        //すぐとなり
        int nextField = (int)myPos.x + 1;
        if (nextField >= 0 && nextField < 5 && stageInfo_tmp [(int)myPos.y, (int)myPos.x + 1] == true) {
            return check;
        } else {
            for (int i = (int)myPos.x + 2; i < 5; i++) {
                if (stageInfo_tmp [(int)myPos.y, i] == true) {
                    check = true;
                    // The slide lands one column short of the nearest piece to the right.
                    movePos = new Vector2 (i - 1f, (int)myPos.y);
                    return check;
                }
            }
            return check;
        }
    }


    //おはじきの移動判定に用いる
    bool checkLineUp (bool[,] stageInfo_tmp){
        // Mirror of checkLineLeft toward higher rows.
        bool check = false;

        //移動場所判断基準
        movePos = myPos;

        //すぐとなり
        int nextField = (int)myPos.y + 1;
        if (nextField >= 0 && nextField < 5 && stageInfo_tmp [(int)myPos.y + 1, (int)myPos.x] == true) {
            return check;
        } else {
            for (int i = (int)myPos.y + 2; i < 5; i++) {
                if (stageInfo_tmp [i, (int)myPos.x] == true) {
                    check = true;
                    movePos = new Vector2 ((int)myPos.x, i - 1f);
                    return check;
                }
            }
            return check;
        }
    }


    //おはじきの移動判定に用いる
    bool checkLineDown (bool[,] stageInfo_tmp){
        // Mirror of checkLineLeft toward lower rows.
        bool check = false;

        //移動場所判断基準
        movePos = myPos;

        //すぐとなり
        int nextField = (int)myPos.y - 1;
        if (nextField >= 0 && nextField < 5 && stageInfo_tmp [(int)myPos.y - 1, (int)myPos.x] == true) {
            return check;
        } else {
            for (int i = (int)myPos.y - 2; i >= 0; i--) {
                if (stageInfo_tmp [i, (int)myPos.x] == true) {
                    check = true;
                    movePos = new Vector2 ((int)myPos.x, i + 1f);
                    return check;
                }
            }
            return check;
        }
    }


    //フリックする方向を表示する
    private void viewFlickLine () {
        //q_creatorにストされているステージの配列（おはじきが置いてある時）
        bool[,] stageOhajikiInfo_tmp = q_creator.Get_QInfo ();

        // Shows an arrow for each direction in which checkLine* finds a landing cell. Each
        // checkLine* call overwrites movePos, so after this method movePos holds the result of the
        // last check made.
        Vector3 position = transform.position;
        // Each direction's first condition keeps the index in range and needs two cells of room: x
        // >= 2 for Left, x <= 2 for Right, and likewise y for Up and Down. Because && stops early,
        // the board is never read outside 0 to 4.
        Quaternion rote = Quaternion.Euler (0, 0, 0);
        //左
        if (myPos.x >= 2 && !stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x - 1] && checkLineLeft (stageOhajikiInfo_tmp) == true) {
            // Arrows sit one cell (0.96) from the piece in their direction.
            position.x += -0.96f;
            // A slot that already holds an arrow is kept, so repeated calls during one tap add
            // nothing.
            if (leftViewFlickLineObj == null) {//左にものがないとき
                leftViewFlickLineObj = (GameObject)Instantiate (FlickLineCanObj, position, rote);
            }
        }
        //right
        position = transform.position;
        rote = Quaternion.Euler (0, 0, 0);

        if (myPos.x <= 2 && !stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x + 1] && checkLineRight (stageOhajikiInfo_tmp) == true) {
            position.x += 0.96f;
            rote = Quaternion.Euler (0, 0, 180);
            if (rightViewFlickLineObj == null) {
                rightViewFlickLineObj = (GameObject)Instantiate (FlickLineCanObj, position, rote);
            }
        }

        //up
        position = transform.position;
        rote = Quaternion.Euler (0, 0, 0);

        if (myPos.y <= 2 && !stageOhajikiInfo_tmp [(int)myPos.y + 1, (int)myPos.x] && checkLineUp (stageOhajikiInfo_tmp) == true) {
            position.y += 0.96f;
            rote = Quaternion.Euler (0, 0, 270);
            if (upViewFlickLineObj == null) {
                upViewFlickLineObj = (GameObject)Instantiate (FlickLineCanObj, position, rote);
            }
        }

        //down
        position = transform.position;
        rote = Quaternion.Euler (0, 0, 0);
        if (myPos.y >= 2 && !stageOhajikiInfo_tmp [(int)myPos.y - 1, (int)myPos.x] && checkLineDown (stageOhajikiInfo_tmp) == true) {
            position.y += -0.96f;
            rote = Quaternion.Euler (0, 0, 90);
            if (downViewFlickLineObj == null) {
                downViewFlickLineObj = (GameObject)Instantiate (FlickLineCanObj, position, rote);
            }
        }

    }

    //クリアしたかどうかを見るのに用いる
    public bool CheckCanFlick () {
        //q_creatorにストされているステージの配列（おはじきが置いてある時）
        bool[,] stageOhajikiInfo_tmp = q_creator.Get_QInfo ();

        // Uses the same conditions as viewFlickLine without creating arrows, and returns true if
        // any of the four directions has a landing cell. Like viewFlickLine, it overwrites
        // movePos.
        bool check = false;

        //左
        if (myPos.x >= 2 && !stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x - 1] && checkLineLeft (stageOhajikiInfo_tmp) == true) {
            check = true;
        }
        //right
        if (myPos.x <= 2 && !stageOhajikiInfo_tmp [(int)myPos.y, (int)myPos.x + 1] && checkLineRight (stageOhajikiInfo_tmp) == true) {
            check = true;
        }
        //up
        if (myPos.y <= 2 && !stageOhajikiInfo_tmp [(int)myPos.y + 1, (int)myPos.x] && checkLineUp (stageOhajikiInfo_tmp) == true) {
            check = true;
        }
        //down
        if (myPos.y >= 2 && !stageOhajikiInfo_tmp [(int)myPos.y - 1, (int)myPos.x] && checkLineDown (stageOhajikiInfo_tmp) == true) {
            check = true;
        }
        
        return check;
    }

    //表示中の矢印を削除する
    private void deleteViewFlickLine () {
        // Destroys every shown arrow and clears its slot, so the next viewFlickLine starts from
        // empty slots.
        if (leftViewFlickLineObj != null) {
            Destroy (leftViewFlickLineObj);
            leftViewFlickLineObj = null;
        }
        if (rightViewFlickLineObj != null) {
            Destroy (rightViewFlickLineObj);
            rightViewFlickLineObj = null;
        }
        if (upViewFlickLineObj != null) {
            Destroy (upViewFlickLineObj);
            upViewFlickLineObj = null;
        }
        if (downViewFlickLineObj != null) {
            Destroy (downViewFlickLineObj);
            downViewFlickLineObj = null;
        }
    }



    void Start () {

        // 必要なオブジェクト取得
        audioSource = this.gameObject.GetComponent<AudioSource>();

        // Q_Creator, EffectManager and the field are looked up by tag once, and all later board
        // access goes through these references.
        GameObject taggedObj = GameObject.FindWithTag ("QCreator");
        q_creator = taggedObj.GetComponent<Q_Creator> ();

        taggedObj = GameObject.FindWithTag ("EffectManager");
        effectManager = taggedObj.GetComponent<EffectManager> ();

        taggedObj = GameObject.FindWithTag ("Field");
        // select uses this collider size as it stands to divide the board into cells.
        fieldSize = taggedObj.GetComponent<BoxCollider2D> ().size;

        destroyAnimation = this.gameObject.GetComponent<CH_DestroyAnimation>();

        SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

        // Stored for ReduceOhajiki.
        q_Number = q_creator.Get_Q_Number ();

        // Both are reset before the switch, so a Non piece keeps no prefabs.
        FlickLineObj = null;
        FlickLineCanObj = null;
        //色情報取得
        switch (myColor) {
            case Color.Blue:
                spriteRenderer.sprite = spBlue;
                FlickLineObj = FlickLine_BlueObj;
                FlickLineCanObj = FlickLineCan_BlueObj;
                break;
            case Color.Green:
                spriteRenderer.sprite = spGreen;
                FlickLineObj = FlickLine_GreenObj;
                FlickLineCanObj = FlickLineCan_GreenObj;
                break;
            case Color.Yellow:
                spriteRenderer.sprite = spYellow;
                FlickLineObj = FlickLine_YellowObj;
                FlickLineCanObj = FlickLineCan_YellowObj;
                break;
            case Color.Orange:
                spriteRenderer.sprite = spOrange;
                FlickLineObj = FlickLine_OrangeObj;
                FlickLineCanObj = FlickLineCan_OrangeObj;
                break;
            case Color.Red:
                spriteRenderer.sprite = spRed;
                FlickLineObj = FlickLine_RedObj;
                FlickLineCanObj = FlickLineCan_RedObj;
                break;
            case Color.Purple:
                spriteRenderer.sprite = spPurple;
                FlickLineObj = FlickLine_PurpleObj;
                FlickLineCanObj = FlickLineCan_PurpleObj;
                break;
            // Non lands here, along with any unnamed value.
            default:
                spriteRenderer.sprite = spNon;
                FlickLineObj = null;
                FlickLineCanObj = null;
                Debug.Log ("error");
                break;
        }

    }

    /// <summary>
    /// Keeps the game's fail state blocked while this piece is moving, and drives the slide one
    /// Move call per frame. Q_Creator lowers the flag again after each check, so an idle piece
    /// never clears it for a moving one.
    /// </summary>
    void Update(){
        // Move already ran once from OnGUI on release, and this repeats it each frame.
        // SetCantFailNow is raised on every frame the move is unfinished, including for a piece
        // that removed itself, for as long as it receives Update.
        if (!moveComplete) {
            //おはじきを減らさない
            q_creator.SetCantFailNow(true);
            //フリックされたとき用
            Move ();
        }
    }

}
