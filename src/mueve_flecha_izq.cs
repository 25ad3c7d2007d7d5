/*
 * Bobs a UI element left and back: Update moves it 0.3 units per frame toward pos_ini - 20 on x,
 * then back right to pos_ini, flipping mueve_izquierda at each end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mueve_flecha_izq : MonoBehaviour {


    bool mueve_izquierda;

    float pos_ini;

    
    // Use this for initialization
    void Start () {
        pos_ini = (gameObject.GetComponent<RectTransform>()).localPosition.x;

        mueve_izquierda = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (mueve_izquierda)
        {
            // The steps are per frame, not per second: at 60 fps the 20-unit trip takes about 67
            // frames, just over a second.
            if ((gameObject.GetComponent<RectTransform>()).localPosition.x > pos_ini - 20.0f)
            {
                (gameObject.GetComponent<RectTransform>()).Translate(-0.3f, 0, 0);
            }
            else
            {
                mueve_izquierda = false;
            }
        }
        else {
            if ((gameObject.GetComponent<RectTransform>()).localPosition.x < pos_ini)
            {
                (gameObject.GetComponent<RectTransform>()).Translate(0.3f, 0, 0);
            }
            else
            {
                mueve_izquierda = true;
            }
        }

    }
}
