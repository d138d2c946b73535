/*
 * When the player enters, shows obj1 and obj2 for seven seconds. Each entry starts its own timer,
 * so an earlier timer can hide them sooner.
 */
using UnityEngine;
using System.Collections;

public class ligar_objetos : MonoBehaviour {

	public GameObject obj1; //objeto a ser ativado
	public GameObject obj2;

	 
	IEnumerator OnTriggerEnter(Collider other) 
	{
		if (other.tag == "jogador")
		{
			obj1.SetActive(true);
			obj2.SetActive(true);

			yield return new WaitForSeconds(7);
			obj1.SetActive(false);
			obj2.SetActive(false);
		}
		
	}
	
}
