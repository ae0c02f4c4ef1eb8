using UnityEngine;

public class LevelMaxName : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	
		// Hidden once at startup; SetShow toggles visibility from then on.
		this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetShow(bool set)
    {
        this.gameObject.SetActive(set);
    }

}
