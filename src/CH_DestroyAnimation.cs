/*
 * Slides a piece off the board edge after OnDestroy sets onAnim, then spawns a break effect
 * matching its colour and destroys the piece. Awake caches the ChallengeOhajiki on the same
 * object, and each frame Update calls destroyAnim while onAnim is true. destroyAnim adds to the
 * travelled distance using MoveSpeed and places the object at its grid position scaled to world
 * units, offset by that distance along its direction. Once the object passes ±2.88 it calls
 * ReduceOhajiki, instantiates the break prefab and destroys itself.
 */
using UnityEngine;

public class CH_DestroyAnimation : MonoBehaviour
{
    public GameObject Break_BlueObj;
    public GameObject Break_GreenObj;
    public GameObject Break_YellowObj;
    public GameObject Break_OrangeObj;
    public GameObject Break_RedObj;
    public GameObject Break_PurpleObj;
    public GameObject Break_NonObj;

    private ChallengeOhajiki ohajiki;
    private bool onAnim;
    /// <summary>
    /// Distance travelled since the animation began; it grows each frame and is never reset.
    /// </summary>
    private float moveDistance;
    public void OnDestroy()
    {
        onAnim = true;
    }

    private void destroyAnim()
    {

        Vector2 pos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
        GameObject break_obj;
        // Accumulated rather than recomputed, so the distance equals speed times the time elapsed
        // since onAnim became true.
        moveDistance += Time.deltaTime * ohajiki.MoveSpeed;
        break_obj = Break_NonObj;
        switch (ohajiki.GetColor())
        {
            case ChallengeOhajiki.Color.Blue:
                break_obj = Break_BlueObj;
                break;
            case ChallengeOhajiki.Color.Green:
                break_obj = Break_GreenObj;
                break;
            case ChallengeOhajiki.Color.Yellow:
                break_obj = Break_YellowObj;
                break;
            case ChallengeOhajiki.Color.Orange:
                break_obj = Break_OrangeObj;
                break;
            case ChallengeOhajiki.Color.Red:
                break_obj = Break_RedObj;
                break;
            case ChallengeOhajiki.Color.Purple:
                break_obj = Break_PurpleObj;
                break;
            default:
                break_obj = Break_NonObj;
                break;
        }
        switch (ohajiki.GetDirection())
        {
            case ChallengeOhajiki.Direction.Left:

                // Grid x maps to world x by (x - 2) * 0.96, so a piece at x 0 starts at -1.92 and,
                // moving left, reaches the -2.88 edge after 0.96 units of travel.
                pos.x = (ohajiki.GetPos().x - 2.0f) * 0.96f - moveDistance;
                gameObject.transform.position = pos;
                // Crossing the edge ends the animation: the count is reduced, the effect spawns at
                // the final position, and the object is removed.
                if (gameObject.transform.position.x <= -2.88)
                {
                    ohajiki.ReduceOhajiki();
                    Instantiate(break_obj, gameObject.transform.position, gameObject.transform.rotation);
                    Destroy(gameObject);
                }
                break;

            case ChallengeOhajiki.Direction.Right:

                pos.x = (ohajiki.GetPos().x - 2.0f) * 0.96f + moveDistance;
                gameObject.transform.position = pos;
                if (gameObject.transform.position.x >= 2.88)
                {
                    ohajiki.ReduceOhajiki();
                    Instantiate(break_obj, gameObject.transform.position, gameObject.transform.rotation);
                    Destroy(gameObject);
                }
                break;

            case ChallengeOhajiki.Direction.Up:

                pos.y = (ohajiki.GetPos().y - 2.0f) * 0.96f + moveDistance;
                gameObject.transform.position = pos;
                if (gameObject.transform.position.y >= 2.88)
                {
                    ohajiki.ReduceOhajiki();
                    Instantiate(break_obj, gameObject.transform.position, gameObject.transform.rotation);
                    Destroy(gameObject);
                }
                break;

            case ChallengeOhajiki.Direction.Down:

                pos.y = (ohajiki.GetPos().y - 2.0f) * 0.96f - moveDistance;
                gameObject.transform.position = pos;
                if (gameObject.transform.position.y <= -2.88)
                {
                    ohajiki.ReduceOhajiki();
                    Instantiate(break_obj, gameObject.transform.position, gameObject.transform.rotation);
                    Destroy(gameObject);
                }
                break;

            default:
                // An unknown direction is logged and the object is removed without spawning an
                // effect or calling ReduceOhajiki.
                Debug.Log("error");
                Destroy(gameObject);
                break;
        }
    }
    private void Awake()
    {

        ohajiki = gameObject.GetComponent<ChallengeOhajiki>();

    }
    void Start()
    { 
        
    }

    // Update is called once per frame
    void Update()
    {
        // onAnim is never cleared, so the slide continues every frame until destroyAnim destroys
        // the object.
        if(onAnim)
        {
            destroyAnim();
        }
    }
}
