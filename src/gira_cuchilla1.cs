/*
 * Spins this object -3.7 degrees per frame about its local y axis.
 */
using UnityEngine;

public class gira_cuchilla1 : MonoBehaviour
{

	private Transform cuchilla;

	void Start()
	{
		cuchilla = this.gameObject.transform;
	}


	void Update()
	{
		rotacion();
	}

	void rotacion()
	{
		cuchilla.Rotate(new Vector3(0f, -3.7f, 0f));
	}
}
