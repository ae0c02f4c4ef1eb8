using UnityEngine;

/// <summary>
/// The finger shown while a piece is dragged: it changes to its flicking sprite on release and is
/// removed when the move ends.
/// </summary>
public class FingerFlick : MonoBehaviour {
	public Sprite spFlick;
	private SpriteRenderer spRenderer;

	public void ChangeSprite(){
		spRenderer.sprite = spFlick;
	}

	public void DeleteFingerFlick(){
		Destroy (gameObject);
	}

	// Awake so that ChangeSprite works in the frame the finger is made
	void Awake () {
		spRenderer = gameObject.GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
