/*
 * Cycles the attached Image's sprite through misImgs_anim at framePorSeg frames per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimUI : MonoBehaviour {


    public Sprite[] misImgs_anim;
    private Image ImagenActual;

	public float framePorSeg;

    bool pausa;

    // Use this for initialization
    void Start () {
        ImagenActual = gameObject.GetComponent <Image>();

        

    }
	
	// Update is called once per frame
	void Update () {
        if (!pausa) {

            int indiceImagenActual = (int)(Time.timeSinceLevelLoad * framePorSeg);
            // Wraps the frame count: 2.5 s at 4 fps is frame 10, which with 4 sprites shows sprite
            // 2.
            indiceImagenActual = indiceImagenActual % misImgs_anim.Length;
            ImagenActual.sprite = misImgs_anim[indiceImagenActual];

        }
    }
}
