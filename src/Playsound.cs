/*
 * Clicky plays the AudioSource attached to the same GameObject.
 */
using UnityEngine;

public class Playsound : MonoBehaviour
{

	public void Clicky()
	{
		GetComponent<AudioSource>().Play();
	}

	
}
