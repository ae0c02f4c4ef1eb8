using UnityEngine;

public class Star : MonoBehaviour {
	
    public void Set(bool active)
    {
        this.gameObject.SetActive(active);
    }
	void Start () {
        // Hides on the first frame, undoing any earlier Set(true).
        this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
