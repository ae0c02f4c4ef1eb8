using UnityEngine;

public class TryAgainName : MonoBehaviour
{
    public GameObject LeftHitObj;

    // Use this for initialization
    void Start()
    {

        this.gameObject.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetShow(bool set)
    {
        this.gameObject.SetActive(set);
        // LeftHitObj always takes the opposite state, so it must be assigned before calling.
        LeftHitObj.SetActive(!set);
    }

}
