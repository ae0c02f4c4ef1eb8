using UnityEngine;

/// <summary>
/// Makes the effects of both scenes: the flick trail, the colour change of a new puzzle, the "+N"
/// popups and a lamp's break.
/// </summary>
public class EffectManager : MonoBehaviour {
	public GameObject FlickBeforeObj;

	public GameObject Change_BlueObj;
	public GameObject Change_GreenObj;
	public GameObject Change_YellowObj;
	public GameObject Change_OrangeObj;
	public GameObject Change_RedObj;
	public GameObject Change_PurpleObj;

	public GameObject AddPoint_5Obj;
	public GameObject AddPoint_10Obj;
	public GameObject AddPoint_15Obj;
	public GameObject AddPoint_20Obj;
	public GameObject AddPoint_25Obj;
	public GameObject AddPoint_30Obj;
	public GameObject AddPoint_35Obj;
	public GameObject AddPoint_40Obj;

	public GameObject DestroyRampObj;

	/// <summary>
	/// The trail turns like the finger: Up 0, Left 90, Down 180, Right 270 degrees.
	/// </summary>
	public void FlickBefore(Vector3 position, Ohajiki.Direction direction){
		Quaternion rot = Quaternion.Euler (0, 0, 0);
		switch (direction) {
		case Ohajiki.Direction.Left:
			rot = Quaternion.Euler (0, 0, 90);
			break;
		case Ohajiki.Direction.Right:
			rot = Quaternion.Euler (0, 0, 270);
			break;
		case Ohajiki.Direction.Down:
			rot = Quaternion.Euler (0, 0, 180);
			break;
		}
		Instantiate (FlickBeforeObj, position, rot);
	}

	public void FlickBefore(Vector3 position, ChallengeOhajiki.Direction direction){
		FlickBefore (position, (Ohajiki.Direction)direction);
	}

	/// <summary>
	/// Shows the old colour's change effect where the new piece appears; a cell that was empty
	/// shows nothing.
	/// </summary>
	public void ChangeAnimation(Vector3 position, Ohajiki.Color before, Ohajiki.Color after){
		GameObject[] changeObj = { Change_BlueObj, Change_GreenObj, Change_YellowObj,
			Change_OrangeObj, Change_RedObj, Change_PurpleObj };
		if (before != Ohajiki.Color.Non) {
			create (changeObj [(int)before], position);
		}
	}

	public void AddPoint_5(Vector3 position){
		create (AddPoint_5Obj, position);
	}

	public void AddPoint_10(Vector3 position){
		create (AddPoint_10Obj, position);
	}

	public void AddPoint_15(Vector3 position){
		create (AddPoint_15Obj, position);
	}

	public void AddPoint_20(Vector3 position){
		create (AddPoint_20Obj, position);
	}

	public void AddPoint_25(Vector3 position){
		create (AddPoint_25Obj, position);
	}

	public void AddPoint_30(Vector3 position){
		create (AddPoint_30Obj, position);
	}

	public void AddPoint_35(Vector3 position){
		create (AddPoint_35Obj, position);
	}

	public void AddPoint_40(Vector3 position){
		create (AddPoint_40Obj, position);
	}

	public void DestroyRamp(Vector3 position){
		create (DestroyRampObj, position);
	}

	void create(GameObject effectObj, Vector3 position){
		Instantiate (effectObj, position, Quaternion.Euler (0, 0, 0));
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
