/*
 * Raises the crash flag when the player touches this object's trigger and swaps the music for a
 * collision sound. Start reads the bike model and finds the main camera by name. It also starts
 * inicializar, which waits one second and then looks up the player object for that model.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class colisao : MonoBehaviour
{
    public GameObject jog;
    public AudioClip colisaoAudio;
    public GameObject cameraPrinc;
    public int modeloMoto;
    public virtual void Start()
    {
	modeloMoto = PlayerPrefs.GetInt("moto");
	StartCoroutine(inicializar());
	// Found by the name "Main Camera". OnTriggerEnter uses it to stop that camera's audio when a
	// crash happens.
	cameraPrinc = GameObject.Find("Main Camera");
    }

    public virtual void OnTriggerEnter(Collider other)
    {
	if (other.tag == "jogador")
	{
	    // The camera scripts poll this PlayerPrefs flag in Update to start the end sequence.
	    // final_cena resets it to "false".
	    PlayerPrefs.SetString("bateu", "true");
	    cameraPrinc.audio.Stop();
	    audio.PlayOneShot(colisaoAudio);
	}
    }

    public virtual IEnumerator inicializar()
    {
	// After this delay every Start in the scene has run, so a bike spawned by the camera scripts
	// exists when the lookups below run.
	yield return new WaitForSeconds(1);
	if (modeloMoto == 1)
	{
	    if (GameObject.Find("jogador(Clone)"))
	    {
		jog = GameObject.Find("jogador(Clone)");
	    }
	    // This check comes second, so when a third-person and a first-person player both exist,
	    // the "_fps" one wins.
	    if (GameObject.Find("jogador_fps(Clone)"))
	    {
		jog = GameObject.Find("jogador_fps(Clone)");
	    }
	}
	if (modeloMoto == 2)
	{
	    if (GameObject.Find("jogador 2(Clone)"))
	    {
		jog = GameObject.Find("jogador 2(Clone)");
	    }
	    if (GameObject.Find("jogador2_fps(Clone)"))
	    {
		jog = GameObject.Find("jogador2_fps(Clone)");
	    }
	}
	if (modeloMoto == 3)
	{
	    if (GameObject.Find("jogador 3(Clone)"))
	    {
		jog = GameObject.Find("jogador 3(Clone)");
	    }
	    if (GameObject.Find("jogador3_fps(Clone)"))
	    {
		jog = GameObject.Find("jogador3_fps(Clone)");
	    }
	}
	if (modeloMoto == 4)
	{
	    if (GameObject.Find("jogador 4(Clone)"))
	    {
		jog = GameObject.Find("jogador 4(Clone)");
	    }
	    if (GameObject.Find("jogador4_fps(Clone)"))
	    {
		jog = GameObject.Find("jogador4_fps(Clone)");
	    }
	}
	if (modeloMoto == 5)
	{
	    if (GameObject.Find("jogador 5(Clone)"))
	    {
		jog = GameObject.Find("jogador 5(Clone)");
	    }
	    if (GameObject.Find("jogador5_fps(Clone)"))
	    {
		jog = GameObject.Find("jogador5_fps(Clone)");
	    }
	}
	if (modeloMoto == 6)
	{
	    if (GameObject.Find("jogador 6(Clone)"))
	    {
		jog = GameObject.Find("jogador 6(Clone)");
	    }
	    if (GameObject.Find("jogador6_fps(Clone)"))
	    {
		jog = GameObject.Find("jogador6_fps(Clone)");
	    }
	}
    }
}
