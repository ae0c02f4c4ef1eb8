/*
 * Looks up the Manager and SoundManager by tag in Start. On each mouse-down GUI event it plays the
 * title tap sound, then calls GoGameScene on the Manager.
 */
using UnityEngine;

public class TapCheck : MonoBehaviour 
{
	Manager manager;
	SoundManager soundManager;
	
	void OnGUI()
	{
		if (Event.current.type == EventType.MouseDown)
		{
			soundManager.Play_TapTitle();
			manager.GoGameScene();
		}	
	}

	void Start () 
	{
		GameObject managerObj = GameObject.FindWithTag("Manager");
		manager = managerObj.GetComponent<Manager>();
		
		GameObject soundObj = GameObject.FindWithTag("SoundManager");
		soundManager = soundObj.GetComponent<SoundManager>();
	}	

	void Update ()
	{
	}
}
