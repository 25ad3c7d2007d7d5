using UnityEngine;




public class ChocaVibra : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Buzzes on hitting an object tagged "rivales", only when vibration is on.
	/// </summary>
	void OnCollisionEnter(Collision col){

         if (col.gameObject.tag == "rivales")
        {

            if(GlobalVars.vib == true)
            {
                Vibration.Vibrate(100);
            }

        }
	}
}
