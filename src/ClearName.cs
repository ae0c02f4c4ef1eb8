/*
 * Shows this object in place of LeftHitObj and, while shown, rocks it by moving an angle back and
 * forth past ±3 at 12 units per second.
 */
using UnityEngine;

public class ClearName : MonoBehaviour {
	
	public GameObject LeftHitObj;
	bool onAnimation = false;
	bool reverse = false;
	float pastRotate = 0f;
	float rotateSpeed = 12f;
    float rotateSize = 3f;
    public void SetShow(bool set)
    {		
		this.gameObject.SetActive(set);
		LeftHitObj.SetActive(!set);
		onAnimation = set;
    }
	void Start () {
        this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
    void Update()
    {
		if(onAnimation)
		{
			if(!reverse)
			{
				pastRotate += Time.deltaTime * rotateSpeed;
				if(pastRotate > rotateSize)
				{
					reverse = !reverse;
				}
			}
			else
			{
				pastRotate -= Time.deltaTime * rotateSpeed;
				if(pastRotate < -rotateSize)
				{
					reverse = !reverse;
				}
			}
			// Y turns twice as far as Z and the other way: an angle of 3 gives Euler (0, -6, 3).
			Vector3 rotation = new Vector3 (0,-pastRotate*2,pastRotate);
			this.gameObject.transform.rotation = Quaternion.Euler(rotation);
		}
    }
}
