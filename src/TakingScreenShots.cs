using UnityEngine;

public class TakingScreenShots : MonoBehaviour
{
    int current;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A right mouse click saves a numbered screenshot at 6x resolution. The counter increments
        // after the name is built.
        if (Input.GetMouseButtonDown(1))
        {
            Application.CaptureScreenshot("C:\\Users\\obratro.aldelin\\Desktop\\New folder\\level ScreenShot"+current++ +".png", 6);
            print(current);
        }
    }
}
