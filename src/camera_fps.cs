/*
 * Works like the third-person camera script but for first-person stages: it spawns the chosen bike
 * and follows the "_fps" player object. The end sequence wrecks the object named "CoupeP" instead.
 * Start picks the prefab from PlayerPrefs key "moto" and captures the camera's position as the
 * follow offset. Update adds that offset to the player each frame and starts terminarfase once,
 * when "bateu" reads "true". That coroutine shows the wreck, then the ads object, then loads
 * "final".
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class camera_fps : MonoBehaviour
{
    public GameObject carro;
    public Vector3 posicao;
    public GameObject pos;
    public GameObject posHarley;
    public GameObject motoAmarela;
    public GameObject motoVermelha;
    public GameObject motoBranca;
    public GameObject motoAzul;
    public GameObject motoPreta;
    public GameObject motoHarley;
    public int modeloMoto;
    public GameObject clicktocontinue;
    public GameObject ads;
    /// <summary>
    /// Latches on the first frame that sees the crash flag, so that terminarfase runs only once.
    /// </summary>
    public bool viuPropaganda;
    public GameObject carroQuebrado;
    public virtual void Start()
    {
	clicktocontinue.gameObject.SetActive(false);
	modeloMoto = PlayerPrefs.GetInt("moto");
	if (modeloMoto == 1)
	{
	    Instantiate(motoAmarela, pos.transform.position, pos.transform.rotation);
	    posicao = transform.position;
	    carro = GameObject.Find("jogador_fps(Clone)");
	}
	if (modeloMoto == 2)
	{
	    Instantiate(motoVermelha, pos.transform.position, pos.transform.rotation);
	    posicao = transform.position;
	    carro = GameObject.Find("jogador2_fps(Clone)");
	}
	if (modeloMoto == 3)
	{
	    Instantiate(motoBranca, pos.transform.position, pos.transform.rotation);
	    posicao = transform.position;
	    carro = GameObject.Find("jogador3_fps(Clone)");
	}
	if (modeloMoto == 4)
	{
	    Instantiate(motoAzul, pos.transform.position, pos.transform.rotation);
	    posicao = transform.position;
	    carro = GameObject.Find("jogador4_fps(Clone)");
	}
	if (modeloMoto == 5)
	{
	    Instantiate(motoPreta, pos.transform.position, pos.transform.rotation);
	    posicao = transform.position;
	    carro = GameObject.Find("jogador5_fps(Clone)");
	}
	if (modeloMoto == 6)
	{
	    Instantiate(motoHarley, pos.transform.position, pos.transform.rotation);
	    Vector3 posicaoAjustada = transform.position;
	    // For the Harley model only, the camera moves 0.21 back on z before the offset is
	    // captured. Example: a start z of 1.0 becomes 0.79, and the camera trails the bike by that
	    // adjusted amount from then on.
	    posicaoAjustada.z -= 0.21f;
	    transform.position = posicaoAjustada;
	    posicao = transform.position;
	    carro = GameObject.Find("jogador6_fps(Clone)");
	}
    }

    public virtual void Update()
    {
	// The offset is the camera's own start position, so the camera's placement in the scene sets
	// the viewing distance.
	transform.position = (carro.transform.position + posicao);
	if (PlayerPrefs.GetString("bateu") == "true" && !viuPropaganda)
	{
	    viuPropaganda = true;
	    StartCoroutine(terminarfase());
	}
    }

    public virtual IEnumerator terminarfase()
    {
	GameObject carcaca = GameObject.Find("CoupeP");
	Instantiate(carroQuebrado, carcaca.transform.position, carcaca.transform.rotation);
	carcaca.gameObject.SetActive(false);
	yield return new WaitForSeconds(2);
	Instantiate(ads, transform.position, transform.rotation);
	yield return new WaitForSeconds(1);
	Application.LoadLevel("final");
    }
}
