/*
 * Main menu: half a second after start it shows the ad panel, and each left click is raycast from
 * the main camera to a tagged object.
 */
using UnityEngine;
using System.Collections;

public class menu : MonoBehaviour {

	public GameObject fade;
	public GameObject propaganda;
	
	void Start () 
	{
		StartCoroutine(inicia());
	}
	
	void Update () 
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit)) 
			{
			// The "play" tag spawns the fade object and loads "menuEscolha" two seconds later.
			// "carparking" opens a market page and hides the panel a second later, and "fecha"
			// only hides it.
			if (hit.transform.tag == "play")
					StartCoroutine(fadeT());
					
				if(hit.transform.tag == "carparking")
					StartCoroutine(selecionaProp());
					
				if(hit.transform.tag == "fecha")
					propaganda.gameObject.SetActive(false);
			}
		}
		
		
	}
	
	IEnumerator fadeT()
	{
		Instantiate(fade, transform.position, transform.rotation);
		yield return new WaitForSeconds(2);
		Application.LoadLevel ("menuEscolha");
	}
	
	IEnumerator inicia()
	{
		yield return new WaitForSeconds(0.5f);
		propaganda.gameObject.SetActive(true);
	}
	
	
	IEnumerator selecionaProp()
	{
		Application.OpenURL("market://details?id=com.norlador.rally.racing");
		yield return new WaitForSeconds(1.0f);
		propaganda.gameObject.SetActive(false);
	}
	
}
