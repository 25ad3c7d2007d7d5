/*
 * Cycles through three camera states on each changeCamera call: index 0 hides both camera objects,
 * 1 shows only camera1 and 2 shows only camera2.
 */
using UnityEngine;

public class CamerasController : MonoBehaviour
{
    public GameObject camera1;
    public GameObject camera2;

    private int cameraActual;

    void Start()
    {
        cameraActual = 0;

        refreshCamera();
    }

    public void changeCamera()
    {
        // Values below 2 advance and 2 wraps to 0, so the order is 0, 1, 2, 0.
        if (cameraActual < 2)
            cameraActual++;
        else
            cameraActual = 0;
        refreshCamera();
    }

    private void refreshCamera()
    {
        switch(cameraActual)
        { 
            case 0:
                camera1.SetActive(false);
                camera2.SetActive(false);
                break;
            case 1:
                camera1.SetActive(true);
                camera2.SetActive(false);
                break;
            case 2:
                camera1.SetActive(false);
                camera2.SetActive(true);
                break;
        }        
    }
}
