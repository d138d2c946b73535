/*
 * Drives the player vehicle. Each frame it moves along z by deslocamento, pushes sideways by phone
 * tilt and plays lean animations on carcaca. Speed changes come from the PlayerPrefs key
 * "acelerando", which pedal controls write. A coroutine starts only on the frame the value
 * changes, and each coroutine stops when the value moves on or its limit is reached. Passenger
 * triggers raise a count that is shown in the HUD text and saved under "passageiros".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class movimentoPlayer : MonoBehaviour {

   public float movimentoZ; //variável do movimento de z
   public Vector3 movimento; //variável do vector 3
   public float horizontal; //float para horizontal
   public float vertical; //float para vertical
   public float speed; //velocidade
   public float deslocamento; // variável de deslocamento

	public float deslocamentoMaximo;
   public bool empinando;

	public float posAtual;

	public GameObject acelerando;
	
	public AudioClip freiando;
	
	public GameObject carcaca;
	
	public GameObject posrotinicial;
	
	public string direcao;
	
	public string acelerarBool;
	
	public int passageiros;
	
	public GameObject[] passageirosVetor;
	
	public AudioClip somPassageiro;
	
	public AudioClip somGritos;
	
	public GameObject rank;
	
	public Text rankText;
	
	public bool podePegar = true;
	
   void Start()
   {
      PlayerPrefs.SetString("bateu", "false");
	  PlayerPrefs.SetString("acelerando", "nada");
	GetComponent<AudioSource>().Play();
	  rank = GameObject.Find("Canvas/people_cont/pontos");
	  rankText = rank.GetComponent<Text>();
}

	void Update () {

		string anterior = acelerarBool;
		acelerarBool = PlayerPrefs.GetString("acelerando");
		
		posAtual = horizontal;
					
		// The step is added per frame and not scaled by time, so forward speed depends on frame
		// rate.
		movimentoZ = movimentoZ + deslocamento;
		var pos = transform.position;
		pos.z = movimentoZ;
		transform.position = pos;// Jogador anda 
		horizontal = Input.acceleration.x;
      	// posAtual is now the previous tilt plus the current tilt, so the tests below check the
      	// sign of the previous reading. With previous -0.1 and current -0.3, posAtual is -0.4 <
      	// -0.3, so the left lean plays.
      	posAtual += horizontal;
		
		if(posAtual < horizontal && horizontal < -0.15f){
			virarEsquerda();
			direcao = "esquerda";
		}
		
		if(posAtual > horizontal && horizontal > 0.15f){
			virarDireita();
			direcao = "direita";
		}
		
		// direcao keeps its last side, so inside the dead zone the matching return animation is
		// requested on every frame.
		if(horizontal < 0.15f && horizontal > -0.15f){
			if(direcao == "esquerda")			
				carcaca.animation.Play("voltar_esquerda");
			if(direcao == "direita")		
				carcaca.animation.Play("voltar_direita");
		}

		movimento = new Vector3(horizontal, 0, 0);
		rigidbody.AddForce(movimento * speed);
		// A força que será aplicada no jogador
		if(acelerarBool == "true" && acelerarBool != anterior){
			StartCoroutine(acelerar());
		}

		if(acelerarBool == "false" && acelerarBool != anterior)
		{
			acelerando.gameObject.SetActive(false);
			GetComponent<AudioSource>().Play();
			StartCoroutine(desacelerar());
		}
		
		if(acelerarBool == "freiar" && acelerarBool != anterior)
		{
			acelerando.gameObject.SetActive(false);
			
			StartCoroutine(freiar());
		}
	}
	
	IEnumerator acelerar()
	{
		while(deslocamento < deslocamentoMaximo && acelerarBool == "true") 
		{
			yield return new WaitForSeconds (0.1f);
			// The gain per step depends on frame time: at 60 frames per second it is about 0.2 ×
			// 0.0167 ≈ 0.0033 every 0.1 s.
			deslocamento += 0.2f * Time.deltaTime;
		}
	}
	
	IEnumerator desacelerar()
	{
		while(deslocamento > 0.4f && acelerarBool == "false") 
		{
			yield return new WaitForSeconds (0.1f);
			// Coasting loses 0.002 every 0.1 s, about 0.02 per second, and stops at 0.4.
			deslocamento -= 0.002f;
		}
	}
	
	IEnumerator freiar()
	{
		while(deslocamento > 0.3f && acelerarBool == "freiar") 
		{
			yield return new WaitForSeconds (0.01f);
			deslocamento -= 0.5f * Time.deltaTime;
		}
	}
	
	IEnumerator pararCorrida()
	{
		yield return new WaitForSeconds (4);
	}
	
	void virarEsquerda(){
		carcaca.animation.Play("so_esquerda");
	}
	
	void virarDireita(){
		carcaca.animation.Play("so_direita");
	}
		
		void OnTriggerEnter(Collider other) 
		{
			if(other.tag == "passageiro" && podePegar)
			{
				podePegar = false;
				StartCoroutine(contagemPassageiros());
			}
		}
	
	IEnumerator contagemPassageiros()
	{
		
		passageiros ++;
		GetComponent<AudioSource>().PlayOneShot(somPassageiro);
		rankText.text = ("= " + passageiros);
		// Slots fill from index 0 for the first passenger to index 17 for the eighteenth, so
		// passageirosVetor needs 18 entries. Later passengers only raise the count.
		if(passageiros < 19)
			passageirosVetor[passageiros - 1].SetActive(true);
		
		PlayerPrefs.SetInt("passageiros", passageiros);
		yield return new WaitForSeconds (0.5f);
		
		GetComponent<AudioSource>().PlayOneShot(somGritos);
		podePegar = true;
		
	}
}
