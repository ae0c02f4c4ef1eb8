/*
 * Fades the attached sprite from opaque to invisible over setTime seconds, then destroys its game
 * object.
 */
using UnityEngine;

public class AddPoint : MonoBehaviour
{
    private SpriteRenderer spRenderer;
    private float pastTime;
    private float setTime = 1.0f;
    private void Start()
    {
        spRenderer = gameObject.GetComponent<SpriteRenderer>();
        pastTime = setTime;
    }

    // Update is called once per frame
    void Update()
    {
        pastTime -= Time.deltaTime;
        Color color = spRenderer.color;
        // Alpha falls linearly from 1 to 0; for example, 0.25 s left of 1.0 gives alpha 0.25.
        color.a = pastTime / setTime;
        spRenderer.color = color;
        if (pastTime < 0)
        {
            Destroy(gameObject);
        }
    }
}
