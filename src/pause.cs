/*
 * Pause menu and its buttons. pauseunpause flips isPaused. Pausing spawns the ads object, sets
 * Time.timeScale to 0, shows menuPause and hides carro, and resuming reverses these. iniciar
 * replaces the Inspector carro with the spawned player vehicle.
 */
using UnityEngine;
using System.Collections;

public class pause : MonoBehaviour {

	public bool isPaused;
	public GameObject menuPause;
	public GameObject carro;
	
	public AudioClip select;
	
	public GameObject ads;
	

	void Start () 
	{
		StartCoroutine(iniciar());
	}
	
	public void pauseunpause(){
   	 // toggle the state of pausing
   	 isPaused = !isPaused;
   
  	 
  	  if (isPaused == true) {
		Instantiate (ads, transform.position, transform.rotation);
  	      Time.timeScale = 0f;
		GetComponent<AudioSource>().PlayOneShot(select);
		menuPause.gameObject.SetActive(true);
		carro.gameObject.SetActive(false);
  	  }else{
  	      // go back to normal time
		    
		GetComponent<AudioSource>().PlayOneShot(select);
		menuPause.gameObject.SetActive(false);
		
  	      Time.timeScale = 1f;
		  carro.gameObject.SetActive(true);
  	  }
	}
	
	public void menu(){
		
		GetComponent<AudioSource>().PlayOneShot(select);
		
		// Time scale carries over to the next scene, so it is reset before leaving a game that may
		// be paused.
		Time.timeScale = 1f;
		Application.LoadLevel("escolha");
	}
	
	public void exitgame(){
		
		GetComponent<AudioSource>().PlayOneShot(select);
		
		Application.Quit();	
	}
	
	public void continuegame(){
		Application.LoadLevel("final");
	}
	
	IEnumerator iniciar(){
	
		// WaitForSeconds uses scaled time, so a pause set within this delay holds the lookup back.
		yield return new WaitForSeconds (0.3f);
		
		// Values 1 to 6 select a vehicle. Any other value, or no matching object, keeps the
		// Inspector reference.
		int modeloMoto = PlayerPrefs.GetInt("moto");
		
		if(modeloMoto == 1){
			if(GameObject.Find("jogador(Clone)"))
				carro = GameObject.Find("jogador(Clone)");
			
			// This check comes second, so the first-person variant wins when both clones exist.
			if(GameObject.Find("jogador_fps(Clone)"))
				carro = GameObject.Find("jogador_fps(Clone)");
		}
		
		if(modeloMoto == 2){
			
			if(GameObject.Find("jogador 2(Clone)"))
				carro = GameObject.Find("jogador 2(Clone)");
			
			if(GameObject.Find("jogador2_fps(Clone)"))
				carro = GameObject.Find("jogador2_fps(Clone)");
		}
		
		if(modeloMoto == 3){
			
			if(GameObject.Find("jogador 3(Clone)"))
				carro = GameObject.Find("jogador 3(Clone)");
			
			if(GameObject.Find("jogador3_fps(Clone)"))
				carro = GameObject.Find("jogador3_fps(Clone)");
		}
		
		if(modeloMoto == 4){
			
			if(GameObject.Find("jogador 4(Clone)"))
				carro = GameObject.Find("jogador 4(Clone)");
			
			if(GameObject.Find("jogador4_fps(Clone)"))
				carro = GameObject.Find("jogador4_fps(Clone)");
		}
		
		if(modeloMoto == 5){
			
			if(GameObject.Find("jogador 5(Clone)"))
				carro = GameObject.Find("jogador 5(Clone)");
			
			if(GameObject.Find("jogador5_fps(Clone)"))
				carro = GameObject.Find("jogador5_fps(Clone)");
		}
		
		if(modeloMoto == 6){
			
			if(GameObject.Find("jogador 6(Clone)"))
				carro = GameObject.Find("jogador 6(Clone)");
			
			if(GameObject.Find("jogador6_fps(Clone)"))
				carro = GameObject.Find("jogador6_fps(Clone)");
		}
	}
}
