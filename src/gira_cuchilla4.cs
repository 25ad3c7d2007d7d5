/*
 * Spins this object -8.7 degrees per frame about its local z axis.
 */
using UnityEngine;

public class gira_cuchilla4 : MonoBehaviour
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
		cuchilla.Rotate(new Vector3(0f, 0f, -8.7f));
	}
}
