/*
 * Spawns the bike model picked in the menu, keeps the camera trailing it, and runs the crash
 * ending. Start reads PlayerPrefs key "moto", spawns the matching prefab at pos, stores the
 * camera's start position as a fixed offset and finds the spawned player by name. Update applies
 * that offset every frame and polls the shared "bateu" flag. When the flag is "true", terminarfase
 * swaps the TukTuk for a wreck, shows the ads object and loads the "final" scene.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class camera : MonoBehaviour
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
    /// Set before the coroutine starts, so later frames that still see "bateu" as "true" don't
    /// launch it again.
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
	    // Instantiate names a copy after its prefab plus "(Clone)", so this lookup finds the new
	    // bike only if the prefab is named "jogador". For a "moto" value outside 1 to 6 nothing
	    // spawns and carro keeps its Inspector value.
	    carro = GameObject.Find("jogador(Clone)");
	}
	if (modeloMoto == 2)
	{
	    Instantiate(motoVermelha, pos.transform.position, pos.transform.rotation);
	    posicao = transform.position;
	    carro = GameObject.Find("jogador 2(Clone)");
	}
	if (modeloMoto == 3)
	{
	    Instantiate(motoBranca, pos.transform.position, pos.transform.rotation);
	    posicao = transform.position;
	    carro = GameObject.Find("jogador 3(Clone)");
	}
	if (modeloMoto == 4)
	{
	    Instantiate(motoAzul, pos.transform.position, pos.transform.rotation);
	    posicao = transform.position;
	    carro = GameObject.Find("jogador 4(Clone)");
	}
	if (modeloMoto == 5)
	{
	    Instantiate(motoPreta, pos.transform.position, pos.transform.rotation);
	    posicao = transform.position;
	    carro = GameObject.Find("jogador 5(Clone)");
	}
	if (modeloMoto == 6)
	{
	    Instantiate(motoHarley, pos.transform.position, pos.transform.rotation);
	    posicao = transform.position;
	    carro = GameObject.Find("jogador 6(Clone)");
	}
    }

    public virtual void Update()
    {
	// Example: a camera starting at (0, 3, -6) stores posicao (0, 3, -6), so with the bike at (0,
	// 0, 40) the camera sits at (0, 3, 34).
	transform.position = (carro.transform.position + posicao);
	if (PlayerPrefs.GetString("bateu") == "true" && !viuPropaganda)
	{
	    viuPropaganda = true;
	    StartCoroutine(terminarfase());
	}
    }

    public virtual IEnumerator terminarfase()
    {
	GameObject carcaca = GameObject.Find("TukTuk");
	Instantiate(carroQuebrado, carcaca.transform.position, carcaca.transform.rotation);
	carcaca.gameObject.SetActive(false);
	// The wreck stays in view for two seconds before the ads object appears, then one more second
	// passes before the scene changes.
	yield return new WaitForSeconds(2);
	Instantiate(ads, transform.position, transform.rotation);
	yield return new WaitForSeconds(1);
	Application.LoadLevel("final");
    }
}
