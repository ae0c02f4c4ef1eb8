/*
 * Counts which of stage indices 0 to 49 the Manager marks as cleared and turns the count into a
 * percentage of 50, so 25 cleared gives 50. It shows that on the TextMesh and enables
 * CompleteEffectObj only at exactly 100.
 */
using UnityEngine;

public class Complete : MonoBehaviour {
	
	public GameObject CompleteEffectObj;	
	Manager manager;
	TextMesh txMesh;
	
	void Start () {
		GameObject managerObj = GameObject.FindWithTag("Manager");
		manager  = managerObj.GetComponent<Manager>();
	
		txMesh = gameObject.GetComponent<TextMesh>();
		float clearedStageNum = 0;

		for(int i=0; i<50; i++)
		{
			if(manager.GetStageCrear(i))	clearedStageNum ++;
		}
		float resultCleared = 0;
		if(clearedStageNum != 0)	resultCleared = clearedStageNum / 50.0f * 100.0f;

		if(resultCleared == 100.0f)
		{
			txMesh.text = "Complete!";
			CompleteEffectObj.SetActive(true);
		}
		else
		{
			txMesh.text = "Clear : " + resultCleared + "%";
			CompleteEffectObj.SetActive(false);
		}
	}

	void Update () {
	
	}
}
