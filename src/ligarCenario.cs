/*
 * Trigger that places a scenery piece and alternates between two states. One player entry
 * activates novoCenario at posGera's position, and the next entry only re-arms it for placing
 * again.
 */
using UnityEngine;

public class ligarCenario : MonoBehaviour {

	public GameObject posGera; // objeto da arvore(256)
	public GameObject novoCenario; //Escolhido no inspector
	public bool podeDestruir;
	public bool podeCriar = true;
	
	void Start () {
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "jogador" && podeDestruir)
		{
			
			podeCriar = true;
			podeDestruir = false;
			
		}
		
		else if(other.tag == "jogador" && podeCriar)
		{
			
			novoCenario.SetActive(true);
			podeCriar = false;
			
			novoCenario.transform.position = posGera.transform.position;
			podeDestruir = true;
			
		}
	
	}
		
}
