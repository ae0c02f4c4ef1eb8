/*
 * Drives one piece on a 5×5 board: it turns a tap and drag into a flick direction, slides the
 * piece frame by frame until it stops beside another piece, and passes the hit on to that piece.
 * OnGUI handles input only while the piece is idle. A tap on its collider shows guide lines for
 * the legal directions, dragging swaps a line to its other variant and spawns a finger object, and
 * release calls Move. Update then keeps calling Move until it commits the new cell to the
 * StageManager's occupancy grid and object grid. A struck piece (HitOhajiki) moves the same way;
 * if it already touches a piece it destroys one ahead of it instead, and with nothing ahead it
 * leaves the board and plays its own destroy animation.
 */
using UnityEngine;

/// <summary>
/// Cells are held as (x, y) in myPos and movePos, but every grid, local or from StageManager, is
/// indexed [y, x]. Start reads myColor once, so SetColor must run before Start for the sprite and
/// line prefabs to match.
/// </summary>
public class Ohajiki : MonoBehaviour {

	/// <summary>
	/// Board size in cells. Cell k on either axis is placed at world (k - 2) × 0.96, so cell 2 sits
	/// at the origin and the pitch is 0.96 units.
	/// </summary>
	private const int STAGE_WIDTH = 5;
	private const int STAGE_HEIGHT = 5;

	/// <summary>
	/// World units per second: Move adds Time.deltaTime × MoveSpeed to moveDistance on each call,
	/// so at 1 a three-cell slide (2.88 units) takes about 2.88 seconds.
	/// </summary>
	public float MoveSpeed = 1f;
	
	/// <summary>
	/// Defaults to Non, which Start maps to the spNon sprite and no line prefabs.
	/// </summary>
	private Color myColor = Color.Non;

	/// <summary>
	/// Stand means no flick is pending. OnGUI sets a real direction while dragging, HitOhajiki sets
	/// one when the piece is struck, and Move's commit step puts it back to Stand.
	/// </summary>
	private Direction direction = Direction.Stand;
	
	//フリックラインオブジェクト
	public GameObject FlickLine_BlueObj;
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

	//色スプライト
	public Sprite spBlue;
	public Sprite spGreen;
	public Sprite spYellow;
	public Sprite spOrange;
	public Sprite spRed;
	public Sprite spPurple;
	public Sprite spNon;
	
	/// <summary>
	/// Prefab for the finger hint; fingerFlickObj holds the single live instance made from it.
	/// </summary>
	public GameObject FingerFlickObj;

	private FingerFlick fingerFlick;
	
	private GameObject fingerFlickObj;
	
	//効果音
	public AudioClip Flick0Clip;
	public AudioClip Flick1Clip;
	public AudioClip Flick2Clip;

	/// <summary>
	/// One AudioSource serves all three clips, so starting a new sound replaces whatever was
	/// playing.
	/// </summary>
	private AudioSource audioSource;

	/// <summary>
	/// Holds the shared board: the bool occupancy grid from GetStageInfo and the per-cell piece
	/// objects, both indexed [y, x].
	/// </summary>
	private StageManager stageManager;

	/// <summary>
	/// Receives the trail effects that Move spawns as the piece travels.
	/// </summary>
	private EffectManager effectManager;

	/// <summary>
	/// Maps a world coordinate on one axis to a cell index 0..4. Cell k covers (2k-5)·halfCell to
	/// (2k-3)·halfCell, centred on the field. Values beyond the field give -1 or 5. For example,
	/// with fieldSize.x = 4.8, halfCell is 0.48 and 1.0 falls in
	/// [0.48, 1.44), so the result is 3.
	/// </summary>
	private float select(float tatchingPosition){
		float selectNum = 0;
		// The half cell comes from the field's x size and is used for the y axis too, so both axes
		// share one cell size. With fieldSize.x = 4.8 it is 0.48, which matches the fixed 0.96
		// pitch used to place pieces.
		float halfCell = fieldSize.x / 10;

		if( tatchingPosition <= -(halfCell * 5) ) {
			selectNum = -1f;
			
		}
		if( tatchingPosition > -(halfCell * 5) &&	tatchingPosition <= -(halfCell * 3) ) {
			selectNum = 0;
			
		}
		if( tatchingPosition > -(halfCell * 3) && tatchingPosition <= -(halfCell) ) {
			selectNum = 1;
			
		}
		// Cell 2 is open at both ends. Exactly -halfCell has already been taken as 1, and
		// exactly +halfCell is taken as 3 below.
		if( tatchingPosition < (halfCell) && tatchingPosition > -(halfCell) ) {
			selectNum = 2;	//中央
			
		}
		if( tatchingPosition >= (halfCell) && tatchingPosition < (halfCell * 3) ) {
			selectNum = 3;
			
		}
		if( tatchingPosition >= (halfCell * 3) && tatchingPosition < (halfCell * 5)) {
			selectNum = 4;
			
		}
		if( tatchingPosition >= (halfCell * 5) ) {
			selectNum = 5;
			
		}
		return selectNum;
	}

	/// <summary>
	/// Converts a world point to a (column, row) cell pair. Off-board results of -1 or 5 still
	/// compare normally, so dragging left past the board gives x = -1 and still counts as left of
	/// the tapped cell.
	/// </summary>
	private Vector2 selectPos(Vector2 tatchingPosition){
		Vector2 returnPosition;
		returnPosition.x = select(tatchingPosition.x);
		returnPosition.y = select(tatchingPosition.y);
		
		return returnPosition;
	}

	/// <summary>
	/// Size of the Field object's BoxCollider2D, read once in Start; select depends on it.
	/// </summary>
	private Vector2 fieldSize;

	/// <summary>
	/// Snapshot of piece objects that getStageOhajikiObj fills after a slide, so the piece to
	/// strike next can be looked up; null wherever the occupancy grid is false.
	/// </summary>
	private GameObject[,] stageOhajikiObj_tmp = new GameObject[STAGE_HEIGHT, STAGE_WIDTH] ;

	/// <summary>
	/// Decides whether a leftward slide stops on the board, and where. It first resets movePos to
	/// myPos, so a false result leaves movePos on the current cell. An occupied cell directly left
	/// blocks the move; otherwise the scan starts two cells away and stops on the cell just right
	/// of the first occupied one. Example: at x = 4 with row [T,F,F,F,self], cell 3 is empty, the
	/// scan finds cell 0, movePos becomes (1, y) and the result is true. An empty row, or x = 0,
	/// gives false.
	/// </summary>
	private bool checkLineLeft(bool[,] stageInfo_tmp){ 
		bool returnBool = false;
		movePos = myPos;		
		if( (int)myPos.x - 1 >= 0 && (int)myPos.x - 1 < STAGE_WIDTH && stageInfo_tmp[(int)myPos.y,(int)myPos.x - 1] ){
			return returnBool;
		}
		for( int i = (int)myPos.x - 2; i >= 0; i-- ){
			if( stageInfo_tmp[ (int)myPos.y, i] ){
				returnBool = true;
				movePos = new Vector2(i+1,(int)myPos.y);
				return returnBool;
			}
		}
		return returnBool;
	}
	
	/// <summary>
	/// Mirror of checkLineLeft toward larger x. An occupied cell at x + 1 gives false; otherwise
	/// the first occupied cell from x + 2 to 4 puts movePos one cell before it. At x = 0 with only
	/// cell 3 occupied, movePos becomes (2, y).
	/// </summary>
	private bool checkLineRight(bool[,] stageInfo_tmp){ 
		bool returnBool = false;
		movePos = myPos;
		if( (int)myPos.x + 1 >= 0 && (int)myPos.x + 1 < STAGE_WIDTH && stageInfo_tmp[(int)myPos.y,(int)myPos.x + 1] ){
			return returnBool;
		}
		for( int i = (int)myPos.x + 2; i <= STAGE_WIDTH - 1; i++ ){
			if( stageInfo_tmp[ (int)myPos.y, i] ){
				returnBool = true;
				movePos = new Vector2(i-1,(int)myPos.y);
				return returnBool;
			}
		}
		return returnBool;
	}
	
	/// <summary>
	/// Same scan along a column toward larger y; the first occupied row from y + 2 upward leaves
	/// movePos on the row just below it.
	/// </summary>
	private bool checkLineUp(bool[,] stageInfo_tmp){ 
		bool returnBool = false;
		movePos = myPos;
		if( (int)myPos.y + 1 >= 0 && (int)myPos.y + 1 < STAGE_HEIGHT && stageInfo_tmp[(int)myPos.y + 1,(int)myPos.x] ){
			return returnBool;
		}
		for( int i = (int)myPos.y + 2; i <= STAGE_HEIGHT - 1; i++ ){
			if( stageInfo_tmp[ i, (int)myPos.x] ){
				returnBool = true;
				movePos = new Vector2((int)myPos.x,i-1);
				return returnBool;
			}
		}
		return returnBool;
	}
	
	/// <summary>
	/// Column scan toward smaller y; the first occupied row from y - 2 down to 0 leaves movePos one
	/// row above it. Every check overwrites movePos, so the calls made while idle by CheckCanFlick
	/// and viewFlickLine change it. Move recomputes it through the matching check on each call
	/// before using it.
	/// </summary>
	private bool checkLineDown(bool[,] stageInfo_tmp){
		bool returnBool = false;
		movePos = myPos;
		if( (int)myPos.y - 1 >= 0 && (int)myPos.y - 1 < STAGE_HEIGHT && stageInfo_tmp[(int)myPos.y - 1,(int)myPos.x] ){
			return returnBool;
		}
		for( int i = (int)myPos.y - 2; i >= 0; i-- ){
			if( stageInfo_tmp[ i, (int)myPos.x] ){
				returnBool = true;
				movePos = new Vector2((int)myPos.x,i+1);
				return returnBool;
			}
		}
		return returnBool;
	}	

	/// <summary>
	/// True while the piece is idle. OnGUI takes input only when it is true, and Update keeps
	/// calling Move while it is false. Move sets it true when a slide arrives or a struck piece
	/// destroys a neighbour; after a piece leaves the board it stays false.
	/// </summary>
	private bool moveComplete = true;

	/// <summary>
	/// Replays a drag from two world points. Each visible line becomes the FlickLineObj variant
	/// when the drag cell lies strictly past the start cell in that line's direction on the same
	/// row or column, and reverts otherwise. Unlike OnGUI it touches neither direction nor the
	/// finger object. Example: start cell (2,2) and drag cell (0,2) swap only the left line.
	/// </summary>
	public void Tutrial_ChangeAnimation ( Vector3 startPosition, Vector3 dragPositon) {
		Vector2 startPos = selectPos(startPosition);
		Vector2 dragPos = selectPos(dragPositon);

		if(leftViewFlickLineObj != null){
			if(dragPos.x < startPos.x && dragPos.y == startPos.y){
				leftViewFlickLineObj = changeFlickLine_Can(leftViewFlickLineObj);
			}
			else{
				leftViewFlickLineObj = changeFlickLine(leftViewFlickLineObj);
			}
		}
		if(rightViewFlickLineObj != null){
			if(dragPos.x > startPos.x && dragPos.y == startPos.y){
				rightViewFlickLineObj = changeFlickLine_Can(rightViewFlickLineObj);
			}
			else{
				rightViewFlickLineObj = changeFlickLine(rightViewFlickLineObj);
			}
		}
		if(upViewFlickLineObj != null){
			if(dragPos.y > startPos.y && dragPos.x == startPos.x){
				upViewFlickLineObj = changeFlickLine_Can(upViewFlickLineObj);
			}
			else{
				upViewFlickLineObj = changeFlickLine(upViewFlickLineObj);
			}
		}
		if(downViewFlickLineObj != null){
			if(dragPos.y < startPos.y && dragPos.x == startPos.x){
				downViewFlickLineObj = changeFlickLine_Can(downViewFlickLineObj);
			}
			else{
				downViewFlickLineObj = changeFlickLine(downViewFlickLineObj);
			}
		}
	}

	/// <summary>
	/// Input arrives as IMGUI events. OnGUI can run several times per frame with different event
	/// types, so each branch tests Event.current.type and only the matching event acts. The whole
	/// handler is skipped while a move is running.
	/// </summary>
	private void OnGUI() {
		if(moveComplete){
			// A tap counts only if this piece's own collider is under the pointer. It calls
			// QuitTutrial, records the tapped cell and shows the guide lines.
			if (Event.current.type == EventType.mouseDown) {
				Vector2 worldPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Collider2D[] hits = Physics2D.OverlapPointAll (worldPosition);
				if (hits.Length > 0) {
					foreach (Collider2D hit in hits) {
						if (hit.gameObject == this.gameObject) {
							stageManager.QuitTutrial();
							choice = true;
							tapPos = selectPos (worldPosition);
							viewFlickLine();
						}
					}
				}
			}
			
			// choice stays true from the tap until release, so drags and releases without a tap on
			// this piece first are ignored.
			if (choice) {
				if (Event.current.type == EventType.mouseDrag) {
					Vector2 worldPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					// Direction is judged by cells, not distance: the drag must reach another cell
					// on the tapped row or column. A drag that also leaves the row, for example
					// from (2,2) to (1,3), matches no direction and clears any pending one.
					Vector2 nowPos = selectPos (worldPosition);

					// Each branch starts from the piece's own transform, moves the finger half a
					// cell (0.48) to the side opposite the move, and rotates it to face the move.
					Vector3 fingerFlickPosition = this.gameObject.transform.position;
					Quaternion fingerFlickRotation = this.gameObject.transform.rotation;

					// A direction can be chosen only if viewFlickLine created its line, so drags
					// toward other directions skip their branch entirely.
					if(leftViewFlickLineObj != null){
						if (nowPos.x < tapPos.x && nowPos.y == tapPos.y) {
							leftViewFlickLineObj = changeFlickLine_Can(leftViewFlickLineObj);
							// 別の向きの指は消して、この向きの指を出し直す
							if(fingerFlickObj != null && direction != Direction.Left){
								Destroy(fingerFlickObj);
								fingerFlickObj = null;
							}
							direction = Direction.Left;
							if(fingerFlickObj == null){
								fingerFlickPosition.x += 0.48f;
								fingerFlickRotation = Quaternion.Euler(0, 0, 90);
								// Only one finger object exists at a time. Switching direction
								// replaces it above.
								fingerFlickObj = (GameObject)Instantiate(FingerFlickObj,fingerFlickPosition,fingerFlickRotation);
							}
						}
						else {
							leftViewFlickLineObj = changeFlickLine(leftViewFlickLineObj);
							// Only the direction currently held is cancelled here, so dragging
							// back to the tapped cell ends with direction Stand and no finger.
							if(direction == Direction.Left){ 
								direction = Direction.Stand;
								Destroy(fingerFlickObj);
								fingerFlickObj = null;
							}
						}
					}
					if(rightViewFlickLineObj != null){
						if (nowPos.x > tapPos.x && nowPos.y == tapPos.y) {
							rightViewFlickLineObj = changeFlickLine_Can(rightViewFlickLineObj);
							// 別の向きの指は消して、この向きの指を出し直す
							if(fingerFlickObj != null && direction != Direction.Right){
								Destroy(fingerFlickObj);
								fingerFlickObj = null;
							}
							direction = Direction.Right;
							if(fingerFlickObj == null){
								fingerFlickPosition.x -= 0.48f;
								fingerFlickRotation = Quaternion.Euler(0, 0, 270);
								fingerFlickObj = (GameObject)Instantiate(FingerFlickObj,fingerFlickPosition,fingerFlickRotation);
							}
						}
						else {
							rightViewFlickLineObj = changeFlickLine(rightViewFlickLineObj);
							if(direction == Direction.Right){ 
								direction = Direction.Stand;
								Destroy(fingerFlickObj);
								fingerFlickObj = null;
							}
						}
					}
					if(upViewFlickLineObj != null){
						if (nowPos.y > tapPos.y && nowPos.x == tapPos.x) {
							upViewFlickLineObj = changeFlickLine_Can(upViewFlickLineObj);
							// 別の向きの指は消して、この向きの指を出し直す
							if(fingerFlickObj != null && direction != Direction.Up){
								Destroy(fingerFlickObj);
								fingerFlickObj = null;
							}
							direction = Direction.Up;
							if(fingerFlickObj == null){
								fingerFlickPosition.y -= 0.48f;
								fingerFlickRotation = Quaternion.Euler(0, 0, 0);
								fingerFlickObj = (GameObject)Instantiate(FingerFlickObj,fingerFlickPosition,fingerFlickRotation);
							}
						}
						else {
							upViewFlickLineObj = changeFlickLine(upViewFlickLineObj);
							if(direction == Direction.Up){ 
								direction = Direction.Stand;
								Destroy(fingerFlickObj);
								fingerFlickObj = null;
							}
						}
					}
					if(downViewFlickLineObj != null){

						if (nowPos.y < tapPos.y && nowPos.x == tapPos.x) {
							downViewFlickLineObj = changeFlickLine_Can(downViewFlickLineObj);
							// 別の向きの指は消して、この向きの指を出し直す
							if(fingerFlickObj != null && direction != Direction.Down){
								Destroy(fingerFlickObj);
								fingerFlickObj = null;
							}
							direction = Direction.Down;
							if(fingerFlickObj == null){
								fingerFlickPosition.y += 0.48f;
								fingerFlickRotation = Quaternion.Euler(0, 0, 180);
								fingerFlickObj = (GameObject)Instantiate(FingerFlickObj,fingerFlickPosition,fingerFlickRotation);
							}
						}
						else {
							downViewFlickLineObj = changeFlickLine(downViewFlickLineObj);
							if(direction == Direction.Down){ 
								direction = Direction.Stand;
								Destroy(fingerFlickObj);
								fingerFlickObj = null;
							}
						}
					}
				}

				// On release the lines are removed either way. A chosen direction plays the first
				// flick sound and starts the move at once, and Update continues it; with no
				// direction, AgainTutrial is called on the stage manager.
				if (Event.current.type == EventType.mouseUp) {
					choice = false;

					deleteViewFlickLine();

					if(direction != Direction.Stand){
						PlayAudioFlick0();
						moveComplete = false;
						// Move runs once inside this event, so moveDistance already grows by one
						// frame's delta before Update takes over.
						Move();
						// The finger is switched only if it still exists; Move's commit step
						// deletes it and nulls fingerFlickObj when a move finishes.
						if(fingerFlickObj != null){
							fingerFlick = fingerFlickObj.GetComponent<FingerFlick>();
							fingerFlick.ChangeSprite();
						}
					}
					else{
						stageManager.AgainTutrial();
					}
				}
			}
		}
	}

	/// <summary>
	/// Swaps a line tagged FlickLine_Can for a new FlickLineObj instance at the same position and
	/// rotation and destroys the old one. Any other tag returns the object unchanged, so calling it
	/// on every drag event makes at most one replacement. Callers must store the return value,
	/// because the object passed in may be destroyed.
	/// </summary>
	private GameObject changeFlickLine_Can(GameObject DirectionObj){
		GameObject returnGameObj = DirectionObj;
		if(DirectionObj.tag == "FlickLine_Can"){
			returnGameObj = (GameObject)Instantiate(FlickLineObj,DirectionObj.transform.position ,DirectionObj.transform.rotation);
			Destroy(DirectionObj);
		}
		return returnGameObj;
	}

	/// <summary>
	/// Reverse swap: a line tagged FlickLine is replaced by a FlickLineCanObj instance; otherwise
	/// the same object comes back.
	/// </summary>
	private GameObject changeFlickLine(GameObject DirectionObj){
		GameObject returnGameObj = DirectionObj;
		if(DirectionObj.tag == "FlickLine"){
			returnGameObj = (GameObject)Instantiate(FlickLineCanObj,DirectionObj.transform.position ,DirectionObj.transform.rotation);
			Destroy(DirectionObj);
		}
		return returnGameObj;
	}

	/// <summary>
	/// Drops a pending tap: clears choice, removes all guide lines and resets direction to Stand.
	/// moveComplete and any finger object are left as they are.
	/// </summary>
	public void EndTutrial(){
		choice = false;
		deleteViewFlickLine();
		direction = Direction.Stand;
	}

	/// <summary>
	/// Shows the guide lines without a tap. choice stays false, so drags do nothing until the piece
	/// is tapped.
	/// </summary>
	public void PlayTutrial(){
		viewFlickLine();
	}

	public Color GetColor(){
		return myColor;
	}
	
	public void SetColor(Color set){
		myColor = set;
	}

	/// <summary>
	/// Relies on stageManager and stageNum, both set in Start.
	/// </summary>
	public void ReduceOhajiki(){
		stageManager.ReduceOhajikiLiveNum(stageNum);
	}
	
	public Direction GetDirection(){
		return direction;
	}

	public Vector2 GetPos(){
		return myPos;
	}

	public void SetPos(Vector2 pos){
		myPos = pos;
	}

	/// <summary>
	/// Starts a chain move. With moveComplete false, Update calls Move from the next frame. hit
	/// makes Move play the third clip on arrival and, if this piece cannot slide, destroy a
	/// neighbour or leave the board. moveDistance is not reset here; it is still 0 from the last
	/// commit or from startup.
	/// </summary>
	public void HitOhajiki(Direction dir) {
		hit = true;
		moveComplete = false;
		direction = dir;
	}

	private void PlayAudioFlick0() {
		audioSource.clip = Flick0Clip;
		audioSource.Play ();
	}

	private void PlayAudioFlick1() {
		audioSource.clip = Flick1Clip;
		audioSource.Play ();
	}

	private void PlayAudioFlick2() {
		audioSource.clip = Flick2Clip;
		audioSource.Play ();
	}

	/// <summary>
	/// Copies the piece object for every cell that the given occupancy grid marks occupied into
	/// stageOhajikiObj_tmp, and nulls the rest; it uses the grid passed in, not a fresh one from
	/// the manager.
	/// </summary>
	private void getStageOhajikiObj(bool[,] stageInfo_tmp) {
		for (int i = 0; i < STAGE_HEIGHT; i++) {
			for (int j = 0; j < STAGE_WIDTH; j++) {
				if (stageInfo_tmp [i, j]) {
					stageOhajikiObj_tmp [i, j] = stageManager.GetStageOhajikiObj (i, j);
				} else {
					stageOhajikiObj_tmp [i, j] = null;
				}
			}
		}
	}

	/// <summary>
	/// Advances a move by one step; it is called once on release and then from Update while
	/// moveComplete is false. Each call adds this frame's distance and lets the case for the
	/// current direction keep sliding, arrive, or (for a struck piece that cannot slide) destroy a
	/// piece. It may spawn one trail effect, and if the move finished it commits the result to the
	/// stage manager and resets all move state.
	/// </summary>
	public void Move(){
		// stageInfo_tmp is changed locally and written back through SetStageInfo only in the
		// commit step.
		bool[,] stageInfo_tmp = stageManager.GetStageInfo();
		
		Vector2 position = new Vector2(transform.position.x,transform.position.y);
		bool nextField = false;
		bool nextnextField = false;
		GameObject leftOhajiki = null;
		GameObject rightOhajiki = null;
		GameObject upOhajiki = null;
		GameObject downOhajiki = null;
		GameObject movedOhajiki = null;

		moveDistance += Time.deltaTime * MoveSpeed;

		// 盤から飛び出したおはじき (stageManager にもういない) は盤を動かさない
		if (!moveComplete && stageManager.GetStageOhajikiObj ((int)myPos.y, (int)myPos.x) == gameObject) {
			switch (direction) {
			case Direction.Left:
				// The check runs on every call, so movePos is recomputed each frame from the
				// current grid.
				if(checkLineLeft(stageInfo_tmp)){
					// Compares cells still to go with cells travelled, where moveDistance / 0.96
					// converts world units to cells. Example: from x = 4 to movePos x = 1 the
					// piece slides while moveDistance < 2.88, drawn at (4 - 2) × 0.96 -
					// moveDistance = 1.92 - moveDistance.
					if( (myPos.x - movePos.x) > (moveDistance / 0.96f)) {
						position.x = (myPos.x - 2f) * 0.96f - moveDistance;
						gameObject.transform.position = position;
					}
					else {
						// A struck piece plays the third clip on arrival, a flicked one the
						// second.
						if (hit) {
							PlayAudioFlick2();
						}
						else{
							PlayAudioFlick1();
						}
						moveComplete = true;
						// The object grid is moved before the snapshot is taken. The snapshot is
						// built from stageInfo_tmp, where movePos is still empty and the blocker's
						// cell is occupied, so the blocker can be found.
						movedOhajiki = stageManager.GetStageOhajikiObj ((int)myPos.y, (int)myPos.x);
						stageManager.SetStageOhajikiObj (null, (int)myPos.y, (int)myPos.x);
						stageManager.SetStageOhajikiObj (movedOhajiki, (int)movePos.y, (int)movePos.x);

						getStageOhajikiObj(stageInfo_tmp);

						// movePos.x - 1 is the occupied cell that stopped the slide; that piece
						// now moves left in turn, continuing the chain.
						stageOhajikiObj_tmp [(int)movePos.y, (int)movePos.x - 1]
							.GetComponent<Ohajiki> ().HitOhajiki (Direction.Left);
					}
				}
				else if (hit) {
					if((int)myPos.x - 1 >= 0 && (int)myPos.x - 1 < STAGE_WIDTH){
						nextField = stageInfo_tmp [(int)myPos.y, (int)myPos.x - 1];	
					}
					else{
						nextField = false;
					}
					// With two pieces in a row ahead, the farther one (two cells away) is
					// destroyed; with only one, that adjacent piece is. The struck piece stays put
					// and the move ends. Example: at x = 3 with cells 2 and 1 occupied, the piece
					// at 1 is destroyed.
					if (nextField) {
					
						if((int)myPos.x - 2 >= 0 && (int)myPos.x - 2 < STAGE_WIDTH){
							nextnextField = stageInfo_tmp [(int)myPos.y, (int)myPos.x - 2];	
						}
						else{
							nextnextField = false;
						}

						if(nextnextField){
							moveComplete = true;
							leftOhajiki = stageManager.GetStageOhajikiObj ((int)myPos.y, (int)myPos.x - 2);
							leftOhajiki.GetComponent<Ohajiki> ().direction = Direction.Left;
							leftOhajiki.GetComponent<DestroyAnimation> ().OnDestroy ();
							stageManager.SetStageOhajikiObj(null ,(int)myPos.y, (int)myPos.x - 2);
							stageInfo_tmp[(int)myPos.y,(int)myPos.x - 2] = false;
						}
						else{
							moveComplete = true;
							leftOhajiki = stageManager.GetStageOhajikiObj ((int)myPos.y, (int)myPos.x - 1);
							leftOhajiki.GetComponent<Ohajiki> ().direction = Direction.Left;
							leftOhajiki.GetComponent<DestroyAnimation> ().OnDestroy ();
							stageManager.SetStageOhajikiObj(null ,(int)myPos.y, (int)myPos.x - 1);
							stageInfo_tmp[(int)myPos.y,(int)myPos.x - 1] = false;
						}
					} 
					else {
						// Nothing to the left, or already at the edge: this piece removes itself
						// from the object grid and plays its own destroy animation, leaving
						// moveComplete false.
						stageManager.SetStageOhajikiObj (null, (int)myPos.y, (int)myPos.x);
						stageInfo_tmp [(int)myPos.y, (int)myPos.x] = false;
						destroyAnimation.OnDestroy ();
					}
				}

				break;
				
			case Direction.Right:
				// Same three outcomes as Left, mirrored toward larger x. The piece is drawn at
				// (myPos.x - 2) × 0.96 + moveDistance, and the blocker it strikes is at movePos.x
				// + 1.
				if( checkLineRight(stageInfo_tmp) ){
					
					if( ( movePos.x - myPos.x ) > ( moveDistance / 0.96f ) ) {
						position.x = ( myPos.x - 2f ) * 0.96f + moveDistance;
						gameObject.transform.position = position;
					}
					else {
						if (hit) {
							PlayAudioFlick2();
						}
						else{
							PlayAudioFlick1();
						}
						
						moveComplete = true;
						
						movedOhajiki = stageManager.GetStageOhajikiObj ((int)myPos.y, (int)myPos.x);
						stageManager.SetStageOhajikiObj(null ,(int)myPos.y, (int)myPos.x);
						stageManager.SetStageOhajikiObj(movedOhajiki, (int)movePos.y, (int)movePos.x);

						getStageOhajikiObj(stageInfo_tmp);
						
						stageOhajikiObj_tmp [(int)movePos.y, (int)movePos.x + 1]
							.GetComponent<Ohajiki> ().HitOhajiki (Direction.Right);
					}
					
				}
				else if (hit) {
					if((int)myPos.x + 1 >= 0 && (int)myPos.x + 1 < STAGE_WIDTH){
						nextField = stageInfo_tmp [(int)myPos.y, (int)myPos.x + 1];	
					}
					else{
						nextField = false;
					}
					if (nextField) {
						
						if((int)myPos.x + 2 >= 0 && (int)myPos.x + 2 < STAGE_WIDTH){
							nextnextField = stageInfo_tmp [(int)myPos.y, (int)myPos.x + 2];	
						}
						else{
							nextnextField = false;
						}
						
						if(nextnextField){
							moveComplete = true;
							rightOhajiki = stageManager.GetStageOhajikiObj ((int)myPos.y, (int)myPos.x + 2);
							rightOhajiki.GetComponent<Ohajiki> ().direction = Direction.Right;
							rightOhajiki.GetComponent<DestroyAnimation> ().OnDestroy ();
							stageManager.SetStageOhajikiObj(null ,(int)myPos.y, (int)myPos.x + 2);
							stageInfo_tmp[(int)myPos.y,(int)myPos.x + 2] = false;
						}
						else{
							moveComplete = true;
							rightOhajiki = stageManager.GetStageOhajikiObj ((int)myPos.y, (int)myPos.x + 1);
							rightOhajiki.GetComponent<Ohajiki> ().direction = Direction.Right;
							rightOhajiki.GetComponent<DestroyAnimation> ().OnDestroy ();
							stageManager.SetStageOhajikiObj(null ,(int)myPos.y, (int)myPos.x + 1);
							stageInfo_tmp[(int)myPos.y,(int)myPos.x + 1] = false;
						}
					} 
					else {
						stageManager.SetStageOhajikiObj (null, (int)myPos.y, (int)myPos.x);
						stageInfo_tmp [(int)myPos.y, (int)myPos.x] = false;
						destroyAnimation.OnDestroy ();
					}
				}
				
				break;
				
			case Direction.Up:
				// Column version toward larger y; the blocker it strikes is at movePos.y + 1.
				if( checkLineUp(stageInfo_tmp) ){
					
					if( ( movePos.y - myPos.y ) > ( moveDistance / 0.96f ) ) {
						position.y = ( myPos.y - 2f ) * 0.96f + moveDistance;
						gameObject.transform.position = position;
					}
					else {
						if (hit) {
							PlayAudioFlick2();
						}
						else{
							PlayAudioFlick1();
						}
						
						moveComplete = true;
						
						movedOhajiki = stageManager.GetStageOhajikiObj((int)myPos.y, (int)myPos.x);
						stageManager.SetStageOhajikiObj(null ,(int)myPos.y, (int)myPos.x);
						stageManager.SetStageOhajikiObj(movedOhajiki, (int)movePos.y, (int)movePos.x);

						getStageOhajikiObj(stageInfo_tmp);
						
						stageOhajikiObj_tmp [(int)movePos.y + 1, (int)movePos.x]
							.GetComponent<Ohajiki> ().HitOhajiki (Direction.Up);
					}
					
				}
				else if (hit) {
					if((int)myPos.y + 1 >= 0 && (int)myPos.y + 1 < STAGE_HEIGHT){
						nextField = stageInfo_tmp [(int)myPos.y + 1, (int)myPos.x];	
					}
					else{
						nextField = false;
					}
					if (nextField) {
						
						if((int)myPos.y + 2 >= 0 && (int)myPos.y + 2 < STAGE_HEIGHT){
							nextnextField = stageInfo_tmp [(int)myPos.y + 2, (int)myPos.x];	
						}
						else{
							nextnextField = false;
						}
						
						if(nextnextField){
							moveComplete = true;
							upOhajiki = stageManager.GetStageOhajikiObj ((int)myPos.y + 2, (int)myPos.x);
							upOhajiki.GetComponent<Ohajiki> ().direction = Direction.Up;
							upOhajiki.GetComponent<DestroyAnimation> ().OnDestroy ();
							stageManager.SetStageOhajikiObj(null ,(int)myPos.y + 2, (int)myPos.x);
							stageInfo_tmp[(int)myPos.y + 2, (int)myPos.x] = false;
						}
						else{
							moveComplete = true;
							upOhajiki = stageManager.GetStageOhajikiObj ((int)myPos.y + 1, (int)myPos.x);
							upOhajiki.GetComponent<Ohajiki> ().direction = Direction.Up;
							upOhajiki.GetComponent<DestroyAnimation> ().OnDestroy ();
							stageManager.SetStageOhajikiObj(null ,(int)myPos.y + 1, (int)myPos.x);
							stageInfo_tmp[(int)myPos.y + 1, (int)myPos.x] = false;
						}
					} 
					else {
						stageManager.SetStageOhajikiObj (null, (int)myPos.y, (int)myPos.x);
						stageInfo_tmp [(int)myPos.y, (int)myPos.x] = false;
						destroyAnimation.OnDestroy ();
					}
				}
				break;

			case Direction.Down:
				// Column version toward smaller y; the blocker it strikes is at movePos.y - 1.
				if( checkLineDown(stageInfo_tmp) ){
					
					if( ( myPos.y - movePos.y ) > ( moveDistance / 0.96f ) ) {
						position.y = ( myPos.y - 2f ) * 0.96f - moveDistance;
						gameObject.transform.position = position;
					}
					else {
						if (hit) {
							PlayAudioFlick2();
						}
						else{
							PlayAudioFlick1();
						}
						
						moveComplete = true;
						
						movedOhajiki = stageManager.GetStageOhajikiObj((int)myPos.y, (int)myPos.x);
						stageManager.SetStageOhajikiObj(null ,(int)myPos.y, (int)myPos.x);
						stageManager.SetStageOhajikiObj(movedOhajiki, (int)movePos.y, (int)movePos.x);
	
						getStageOhajikiObj(stageInfo_tmp);
						
						stageOhajikiObj_tmp [(int)movePos.y - 1, (int)movePos.x]
							.GetComponent<Ohajiki> ().HitOhajiki (Direction.Down);
					}
					
				}
				else if (hit) {
					if((int)myPos.y - 1 >= 0 && (int)myPos.y - 1 < STAGE_HEIGHT){
						nextField = stageInfo_tmp [(int)myPos.y - 1, (int)myPos.x];	
					}
					else{
						nextField = false;
					}
					if (nextField) {
						
						if((int)myPos.y - 2 >= 0 && (int)myPos.y - 2 < STAGE_HEIGHT){
							nextnextField = stageInfo_tmp [(int)myPos.y - 2, (int)myPos.x];	
						}
						else{
							nextnextField = false;
						}
						
						if(nextnextField){
							moveComplete = true;
							downOhajiki = stageManager.GetStageOhajikiObj ((int)myPos.y - 2, (int)myPos.x);
							downOhajiki.GetComponent<Ohajiki> ().direction = Direction.Down;
							downOhajiki.GetComponent<DestroyAnimation> ().OnDestroy ();
							stageManager.SetStageOhajikiObj(null ,(int)myPos.y - 2, (int)myPos.x);
							stageInfo_tmp[(int)myPos.y - 2, (int)myPos.x] = false;
						}
						else{
							moveComplete = true;
							downOhajiki = stageManager.GetStageOhajikiObj ((int)myPos.y - 1, (int)myPos.x);
							downOhajiki.GetComponent<Ohajiki> ().direction = Direction.Down;
							downOhajiki.GetComponent<DestroyAnimation> ().OnDestroy ();
							stageManager.SetStageOhajikiObj(null ,(int)myPos.y - 1, (int)myPos.x);
							stageInfo_tmp[(int)myPos.y - 1, (int)myPos.x] = false;
						}
					} 
					else {
						stageManager.SetStageOhajikiObj (null, (int)myPos.y, (int)myPos.x);
						stageInfo_tmp [(int)myPos.y, (int)myPos.x] = false;
						destroyAnimation.OnDestroy ();
					}
				}
				break;

			// Stand does nothing, so a call without a direction only adds distance.
			case Direction.Stand:
				break;
				
			default:
				//例外処理
				Debug.Log("MoveDirectionError");
				break;
			}
		}

		// Spaces trail effects along the path: the first at 1 unit from the start cell, then every
		// 0.32 units (1.32, 1.64, ...). Distances are measured from myPos, which changes only on
		// commit. At most one effect spawns per call, even if several thresholds were passed.
		if (moveDistance >= (0.32f * (effectFlickBeforeCnt) + 1)) {
			Vector2 pos = new Vector2 ((myPos.x - 2f) * 0.96f, (myPos.y - 2f) * 0.96f);
			float beforeCnt = 0.32f * (effectFlickBeforeCnt) + 1;
			switch (direction) {
			case Direction.Left:
				pos.x -= beforeCnt;
				break;
				
			case Direction.Right:
				pos.x += beforeCnt;
				break;
				
			case Direction.Up:
				pos.y += beforeCnt;
				break;
				
			case Direction.Down:
				pos.y -= beforeCnt;
				break;
				
			default:
				//例外処理
				Debug.Log("error");
				break;
			}

			effectManager.FlickBefore(pos, direction);
			effectFlickBeforeCnt ++;
		}
		
		// Commit: mark the start cell empty and the destination occupied, snap to the destination
		// cell's centre, and reset every per-move field so the next tap or hit starts from zero.
		// When a struck piece destroyed a neighbour, movePos equals myPos, and because the true
		// write comes second that cell stays occupied.
		if (moveComplete) {
			stageInfo_tmp [(int)myPos.y, (int)myPos.x] = false;
			stageInfo_tmp [(int)movePos.y, (int)movePos.x] = true;
			stageManager.SetStageInfo(stageInfo_tmp);
			position =  new Vector2((movePos.x - 2f) * 0.96f, (movePos.y - 2f) * 0.96f);
			gameObject.transform.position = position;
			myPos = movePos;
			direction = Direction.Stand;
			moveComplete = true;
			moveDistance = 0;
			effectFlickBeforeCnt = 0;
			hit = false;
			if(fingerFlickObj != null){
				fingerFlick = fingerFlickObj.GetComponent<FingerFlick>();
				fingerFlick.DeleteFingerFlick();
			}
			fingerFlickObj = null;
		}
	}
		
	/// <summary>
	/// Spawns a FlickLineCanObj one cell (0.96) from the piece for each allowed direction. A
	/// direction needs the piece on the middle line or the far side of it (left needs x ≥ 2, right
	/// x ≤ 2, up y ≤ 2, down y ≥ 2). It also needs an empty adjacent cell and a stop on the board
	/// found by the matching check. Lines already shown are kept, not duplicated.
	/// </summary>
	private void viewFlickLine(){
		bool[,] stageInfo_tmp = stageManager.GetStageInfo();
		Vector3 pos = transform.position;
		Quaternion rot = Quaternion.Euler (0, 0, 0);

		// The half-board test also keeps x - 1 in range before the grid is indexed; STAGE_WIDTH /
		// 2 is integer division, giving 2.
		if (myPos.x >= STAGE_WIDTH/2 && (!stageInfo_tmp[(int)myPos.y,(int)myPos.x - 1]) && checkLineLeft (stageInfo_tmp)) {
			pos.x += -0.96f;
			if(leftViewFlickLineObj == null){
				leftViewFlickLineObj = (GameObject)Instantiate(FlickLineCanObj,pos,rot);
			}
		}

		pos = transform.position;
		rot = Quaternion.Euler (0, 0, 0);
		if (myPos.x <= STAGE_WIDTH/2 && (!stageInfo_tmp[(int)myPos.y,(int)myPos.x + 1]) && checkLineRight (stageInfo_tmp)) {
			pos.x += 0.96f;
			rot = Quaternion.Euler (0, 0, 180);
			if(rightViewFlickLineObj == null){
				rightViewFlickLineObj = (GameObject)Instantiate(FlickLineCanObj,pos,rot);
			}
		}

		pos = transform.position;
		rot = Quaternion.Euler (0, 0, 0);
		if (myPos.y <= STAGE_HEIGHT/2 &&(!stageInfo_tmp[(int)myPos.y + 1,(int)myPos.x])&& checkLineUp (stageInfo_tmp)) {
			pos.y += 0.96f;
			rot = Quaternion.Euler (0, 0, 270);
			if(upViewFlickLineObj == null){
				upViewFlickLineObj = (GameObject)Instantiate(FlickLineCanObj,pos,rot);
			}
		}

		pos = transform.position;
		rot = Quaternion.Euler (0, 0, 0);
		if (myPos.y >= STAGE_HEIGHT/2 &&(!stageInfo_tmp[(int)myPos.y - 1,(int)myPos.x]) && checkLineDown (stageInfo_tmp)) {
			pos.y += -0.96f;
			rot = Quaternion.Euler (0, 0, 90);
			if(downViewFlickLineObj == null){
				downViewFlickLineObj = (GameObject)Instantiate(FlickLineCanObj,pos,rot);
			}
		}
		
	}

	/// <summary>
	/// Applies the same four tests as viewFlickLine and reports whether any passes, without
	/// spawning lines. Example: at (2,2) with (0,2) occupied and (1,2) empty, left is allowed
	/// because the scan stops at (1,2).
	/// </summary>
	public bool CheckCanFlick() {

		bool[,] stageInfo_tmp = stageManager.GetStageInfo();
		bool flag = false;
		
		if (myPos.x >= STAGE_WIDTH/2 && (!stageInfo_tmp[(int)myPos.y,(int)myPos.x - 1]) && checkLineLeft (stageInfo_tmp)) {
			flag = true;
		}

		if (myPos.x <= STAGE_WIDTH/2 && (!stageInfo_tmp[(int)myPos.y,(int)myPos.x + 1]) && checkLineRight (stageInfo_tmp)) {
			flag = true;
		}

		if (myPos.y <= STAGE_HEIGHT/2 &&(!stageInfo_tmp[(int)myPos.y + 1,(int)myPos.x])&& checkLineUp (stageInfo_tmp)) {
			flag = true;
		}

		if (myPos.y >= STAGE_HEIGHT/2 &&(!stageInfo_tmp[(int)myPos.y - 1,(int)myPos.x]) && checkLineDown (stageInfo_tmp)) {
			flag = true;
		}

		return flag;
	}

	/// <summary>
	/// Destroys each live guide line and nulls its field, so viewFlickLine can create it again.
	/// </summary>
	private void deleteViewFlickLine(){
		if (leftViewFlickLineObj != null) {
			Destroy(leftViewFlickLineObj);
			leftViewFlickLineObj = null;
		}

		if (rightViewFlickLineObj != null) {
			Destroy(rightViewFlickLineObj);
			rightViewFlickLineObj = null;
		}

		if (upViewFlickLineObj != null) {
			Destroy(upViewFlickLineObj);
			upViewFlickLineObj = null;
		}

		if (downViewFlickLineObj != null) {
			Destroy(downViewFlickLineObj);
			downViewFlickLineObj = null;
		}
	}

	//フリックライン子オブジェクト
	private GameObject FlickLineObj;
	/// <summary>
	/// Line prefabs for this piece's colour, picked in Start from the colour pairs above.
	/// viewFlickLine shows FlickLineCanObj, and a drag toward a direction swaps in FlickLineObj.
	/// </summary>
	private GameObject FlickLineCanObj;


	/// <summary>
	/// Live line for each direction, or null when none is shown; the swap helpers replace the
	/// object, so these fields are reassigned from their return values.
	/// </summary>
	private GameObject leftViewFlickLineObj;
	
	private GameObject rightViewFlickLineObj;
	
	private GameObject upViewFlickLineObj;

	private GameObject downViewFlickLineObj;
	
	//フリックするか
	private bool choice;
	
	//タップした座標
	private Vector2 tapPos;
	
	//今いる座標
	private Vector2 myPos;
	
	//動く座標
	private Vector2 movePos;
	
	//移動距離
	private float moveDistance;

	/// <summary>
	/// True when this piece was struck rather than flicked; it changes the arrival sound and allows
	/// the destroy-a-neighbour and leave-the-board outcomes.
	/// </summary>
	private bool hit;

	/// <summary>
	/// This piece's own DestroyAnimation, played when it leaves the board.
	/// </summary>
	DestroyAnimation destroyAnimation;

	private int stageNum;

	/// <summary>
	/// Number of trail effects spawned in the current move; sets the distance for the next one.
	/// </summary>
	private int effectFlickBeforeCnt;

	private Finger_Tutrial finger_Tutrial;
	
	// Use this for initialization
	void Start () {
		
		// Finds both managers and the field by tag, reads the field size, and picks the sprite and
		// line prefabs for myColor.
		audioSource = gameObject.GetComponent<AudioSource> ();

		GameObject managerObj = GameObject.FindWithTag ("StageManager");
		stageManager = managerObj.GetComponent<StageManager> ();

		managerObj = GameObject.FindWithTag ("EffectManager");
		effectManager = managerObj.GetComponent<EffectManager> ();
		
		GameObject FieldObj = GameObject.FindWithTag ("Field");
		fieldSize = FieldObj.GetComponent<BoxCollider2D>().size;

		destroyAnimation = gameObject.GetComponent<DestroyAnimation> ();

		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		FlickLineObj = null;
		FlickLineCanObj = null;

		// Only the six real colours get line prefabs; Non or any other value leaves both null and
		// logs.
		switch(myColor){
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
			
		default:
			spriteRenderer.sprite = spNon;
			FlickLineObj = null;
			FlickLineCanObj = null;
			//例外処理
			Debug.Log("error");
			break;
		}
		// Cached for ReduceOhajiki.
		stageNum = stageManager.GetChoiceStageNum ();
		
	}
	
	/// <summary>
	/// Moves a piece one step per frame while a move is running; idle pieces do nothing here.
	/// </summary>
	void Update(){
		if (!moveComplete) {
			Move();
		}
	}

	/// <summary>
	/// Nested enum that hides UnityEngine.Color inside this class, so Color here always means this
	/// enum.
	/// </summary>
	public enum Color {
		Blue = 0,
		Green = 1,
		Yellow = 2,
		Orange = 3,
		Red = 4,
		Purple = 5,
		Non = 6,
	}

	/// <summary>
	/// Stand is the idle value; the other four choose which checkLine method and which offsets Move
	/// uses.
	/// </summary>
	public enum Direction {
		Left = 0,
		Right = 1,
		Up = 2,
		Down = 3,
		Stand = 4,
	}
}
