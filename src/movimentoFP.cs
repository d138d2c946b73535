using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the player forward along z each physics step and steers by tilting the phone; the
/// "acelerando" PlayerPrefs string selects accelerate, coast or brake.
/// </summary>
public class movimentoFP : MonoBehaviour {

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
	
	public string acelerarBool;
	
   void Start()
   {
      PlayerPrefs.SetString("bateu", "false");
      // "nada" matches none of the three states, so speed stays as set until a pedal of controlePedais writes
      // "acelerando".
      PlayerPrefs.SetString("acelerando", "nada");
}

	void FixedUpdate () 
	{

		string anterior = acelerarBool;
		acelerarBool = PlayerPrefs.GetString("acelerando");
		
		posAtual = horizontal;
					
		// deslocamento is the z distance per physics step, so speed depends on the fixed timestep.
		movimentoZ = movimentoZ + deslocamento;
		var pos = transform.position;
		pos.z = movimentoZ;
		transform.position = pos;// Jogador anda 
		horizontal = Input.acceleration.x;
      		// posAtual ends up as the previous tilt plus the current one.
      		posAtual += horizontal;

		movimento = new Vector3(horizontal, 0, 0);
		rigidbody.AddForce(movimento * speed);
		// A força que será aplicada no jogador
		if(acelerarBool == "true" && acelerarBool != anterior){
			GetComponent<AudioSource>().Stop();
			
			acelerando.gameObject.SetActive(true);
			
			// Runs only on the step the state changes, so one coroutine adds to deslocamento until the
			// top speed or another state.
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
			GetComponent<AudioSource>().Stop();

			acelerando.gameObject.SetActive(false);
			
			StartCoroutine(freiar());
		}
	}
	
	
	void OntriggerEnter(Collider other)
		{
			
			if(other.tag == "obs")
			{
				
			}
		}
	
	IEnumerator pararCorrida()
	{
		yield return new WaitForSeconds (2);
	}

	IEnumerator acelerar()
	{
		while(deslocamento < deslocamentoMaximo && acelerarBool == "true") 
		{
			yield return new WaitForSeconds (0.1f);
			deslocamento += 0.2f * Time.deltaTime;
		}
	}
	

	IEnumerator desacelerar()
	{
		// Coasting stops lowering deslocamento at 0.2, so the vehicle never comes to a halt.
		while(deslocamento > 0.2f && acelerarBool == "false") 
		{
			yield return new WaitForSeconds (0.1f);
			deslocamento -= 0.002f;
		}
	}
	
	IEnumerator freiar()
	{
		while(deslocamento > 0.2f && acelerarBool == "freiar") 
		{
			yield return new WaitForSeconds (0.01f);
			deslocamento -= 0.2f * Time.deltaTime;
		}
	}
}
