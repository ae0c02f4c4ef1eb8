/*
 * Every frame this lowers the TextMesh alpha from 1 toward 0 over one second, then resets it to 1
 * and repeats.
 */
using UnityEngine;

public class StartName : MonoBehaviour 
{
	TextMesh txMesh;
	float pastTime;
	float setTime = 1.0f;

	void Start ()
	{
		txMesh = gameObject.GetComponent<TextMesh>();
		pastTime = setTime;
	}

	void Update ()
	{
		pastTime -= Time.deltaTime;
		if(pastTime < 0.0f)   pastTime = setTime;

		Color color = txMesh.color;
		color.a = pastTime / setTime;
		txMesh.color = color;
	}
}
