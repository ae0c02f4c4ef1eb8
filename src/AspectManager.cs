/*
 * Keeps the main camera's viewport at a fixed height-to-width ratio of 1.6 by letterboxing or
 * pillarboxing it, and forces a black background in some scenes. Start sets a 400x640 windowed
 * resolution and keeps the object alive across scene loads. Each Update looks up the tagged camera
 * again when the cached reference is null, recomputes the viewport rect, then switches on the
 * loaded scene name.
 */
using UnityEngine;

public class AspectManager : MonoBehaviour
{
    private Camera cam;
    private StageManager stageManager;

    public void SetColor(Color set)
    {
        Camera.main.backgroundColor = set;
    }

    // Use this for initialization
    void Start()
    {
        // Kept across scene loads; each scene's main camera is found again in Update.
        DontDestroyOnLoad(gameObject);
		
        Screen.SetResolution(400, 640, false);
        Init();
    }

    void Init()
    {
        GameObject mainCameraObj = GameObject.FindWithTag("MainCamera");
        cam = mainCameraObj.GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        if (cam == null)
        {
            Init();
        }
        if (cam != null)
        {
            // 目標アスペクト比
            float targetAspect = 1.6f;

            // 現在のアスペクト比
            float windowAspect = (float)Screen.height / Screen.width;

            // A window wider than 1.6 gets side bars; for example, 500 wide by 625 high gives
            // 1.25, so width = 1.25 / 1.6 ≈ 0.78 and x ≈ 0.11.
            if (targetAspect > windowAspect)
            {


                // 現在のアスペクト比から必要なサイズを算出 → Rect全体の実際のサイズを算出
                float width = windowAspect / targetAspect;
                cam.rect = new Rect((1.0f - width) * 0.5f, 0.0f, width, 1.0f);
                // → Rect左上座標を算出
            }
            else
            {
                // A taller window gets top and bottom bars; for example, 400 wide by 800 high
                // gives 2.0, so height = 0.8 and y = 0.1.
                float height = targetAspect / windowAspect;
                cam.rect = new Rect(0.0f, (1.0f - height) * 0.5f, 1.0f, height);
            }
        }

        string nowScene = Application.loadedLevelName;
        switch (nowScene)
        {
            case "Title":
                Camera.main.backgroundColor = new Color(0,0,0,1);
                break;

            // The Game scene leaves the background colour as it is, so a colour set through
            // SetColor stays.
            case "Game":
                break;

            case "Challenge":
				Camera.main.backgroundColor = new Color(0,0,0,1);
                break;

            default:
                Debug.Log("error");
                break;
        }


    }
}
