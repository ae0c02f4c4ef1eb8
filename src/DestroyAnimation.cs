/*
 * Slides a knocked piece off the board and ends it with a break effect. Once OnDestroy sets
 * onAnim, each Update rebuilds the position from the piece's grid cell plus a growing distance
 * along its direction. Past the board's edge it makes the piece lower its count, spawns the break
 * effect of its colour and destroys itself.
 */
using UnityEngine;

/// <summary>
/// Ohajiki's twin of CH_DestroyAnimation: slides a knocked piece off the board along its direction,
/// then leaves a break effect in its colour.
/// </summary>
public class DestroyAnimation : MonoBehaviour
{
    public GameObject Break_BlueObj;
    public GameObject Break_GreenObj;
    public GameObject Break_YellowObj;
    public GameObject Break_OrangeObj;
    public GameObject Break_RedObj;
    public GameObject Break_PurpleObj;
    public GameObject Break_NonObj;

    private Ohajiki ohajiki;
    private bool onAnim;
    private float moveDistance;

    public void OnDestroy()
    {
        onAnim = true;
    }

    private void destroyAnim()
    {
        // Ohajiki.Color の順 (Blue から Purple, Non)
        GameObject[] break_objs = { Break_BlueObj, Break_GreenObj, Break_YellowObj, Break_OrangeObj,
            Break_RedObj, Break_PurpleObj, Break_NonObj };
        // Cell to world: (x - 2) × 0.96, so cell 4 sits at 1.92.
        Vector2 pos = new Vector2((ohajiki.GetPos().x - 2.0f) * 0.96f, (ohajiki.GetPos().y - 2.0f) * 0.96f);
        // At MoveSpeed 6 and 0.02-second frames the distance grows 0.12 each frame, so a piece at
        // cell 4 reaches 2.88 after about eight frames.
        moveDistance += Time.deltaTime * ohajiki.MoveSpeed;
        switch (ohajiki.GetDirection())
        {
            case Ohajiki.Direction.Left:
                pos.x -= moveDistance;
                break;
            case Ohajiki.Direction.Right:
                pos.x += moveDistance;
                break;
            case Ohajiki.Direction.Up:
                pos.y += moveDistance;
                break;
            case Ohajiki.Direction.Down:
                pos.y -= moveDistance;
                break;
            // A piece with no travel direction is removed with no count change and no effect.
            default:
                Debug.Log("error");
                Destroy(gameObject);
                return;
        }
        gameObject.transform.position = pos;
        // 盤の端 (2.88) を越えたら数を減らして消える
        if (Mathf.Abs(pos.x) >= 2.88f || Mathf.Abs(pos.y) >= 2.88f)
        {
            ohajiki.ReduceOhajiki();
            // The colour's enum value indexes break_objs, with Non at index 6.
            Instantiate(break_objs[(int)ohajiki.GetColor()], gameObject.transform.position, gameObject.transform.rotation);
            Destroy(gameObject);
        }
    }

    private void Awake()
    {
        ohajiki = gameObject.GetComponent<Ohajiki>();
    }

    // Update is called once per frame
    void Update()
    {
        if (onAnim)
        {
            destroyAnim();
        }
    }
}
