/*
 * Drives the bike selection menu. next and back move indice between 1 and 4, and verificarCarro
 * shows that bike along with its buy or play buttons. comprar and comprar3 spend "cash" from
 * PlayerPrefs to unlock bikes 2 and 3, recording the unlock in the "comprado" and "comprado3"
 * keys. carregarFase saves the model, stage and view to PlayerPrefs, then asks sceneLoader to load
 * the chosen scene. The final screen reads these saved values to retry the same stage.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class escolha : MonoBehaviour
{
    public GameObject sceneLoader;
    public GameObject loading;
    public GameObject carro1;
    public GameObject carro2;
    public GameObject carro3;
    public GameObject carro4;
    /// <summary>
    /// Ranges from 1 to 4: next only increments from 1 to 3, and back only decrements from 2 to 4.
    /// </summary>
    public int indice = 1;
    public GameObject nextBt;
    public GameObject backBt;
    public GameObject comingsoon;
    public AudioClip select;
    public GameObject botaoPlay;
    public GameObject botaoBuy;
    public GameObject botaoBuy3;
    public string nomeFase;
    public AudioClip selectFase;
    public AudioClip coinAudio;
    public Text cash;
    public int motoModelo = 1;
    public virtual void Start()
    {
	Screen.sleepTimeout = SleepTimeout.NeverSleep;
	cash.text = "$ " + PlayerPrefs.GetInt("cash");
    }

    public virtual void next()
    {
	if ((indice > 0) && (indice < 4))
	{
	    indice++;
	}
	verificarCarro();
	audio.PlayOneShot(select);
    }

    public virtual void back()
    {
	if ((indice > 1) && (indice <= 4))
	{
	    indice--;
	}
	verificarCarro();
	audio.PlayOneShot(select);
    }

    /// <summary>
    /// Index 4 leaves motoModelo at its last value (3 when reached through next) but hides play, so
    /// that value can't be used to start a stage.
    /// </summary>
    public virtual void verificarCarro()
    {
	if (indice == 1)
	{
	    motoModelo = 1;
	    botaoBuy.SetActive(false);
	    backBt.SetActive(false);
	    carro1.SetActive(true);
	    carro2.SetActive(false);
	    carro3.SetActive(false);
	    carro4.SetActive(false);
	    botaoBuy.SetActive(false);
	    botaoPlay.SetActive(true);
	}
	if (indice == 2)
	{
	    motoModelo = 2;
	    comingsoon.SetActive(false);
	    backBt.SetActive(true);
	    nextBt.SetActive(true);
	    carro2.SetActive(true);
	    carro1.SetActive(false);
	    carro3.SetActive(false);
	    carro4.SetActive(false);
	    botaoBuy3.SetActive(false);
	    // Both checks read the same key, so exactly one of the buy and play buttons ends up
	    // active.
	    if (PlayerPrefs.GetString("comprado") == "moto2")
	    {
		botaoBuy.SetActive(false);
		botaoPlay.SetActive(true);
	    }
	    if (PlayerPrefs.GetString("comprado") != "moto2")
	    {
		botaoBuy.SetActive(true);
		botaoPlay.SetActive(false);
	    }
	}
	if (indice == 3)
	{
	    motoModelo = 3;
	    botaoBuy.SetActive(false);
	    comingsoon.SetActive(false);
	    backBt.SetActive(true);
	    nextBt.SetActive(true);
	    carro2.SetActive(false);
	    carro1.SetActive(false);
	    carro3.SetActive(true);
	    carro4.SetActive(false);
	    if (PlayerPrefs.GetString("comprado3") == "moto3")
	    {
		botaoBuy3.SetActive(false);
		botaoPlay.SetActive(true);
	    }
	    if (PlayerPrefs.GetString("comprado3") != "moto3")
	    {
		botaoBuy3.SetActive(true);
		botaoPlay.SetActive(false);
	    }
	}
	if (indice == 4)
	{
	    botaoBuy3.SetActive(false);
	    comingsoon.SetActive(true);
	    backBt.SetActive(true);
	    nextBt.SetActive(false);
	    carro2.SetActive(false);
	    carro1.SetActive(false);
	    carro3.SetActive(false);
	    carro4.SetActive(true);
	    botaoPlay.SetActive(false);
	    botaoBuy.SetActive(false);
	}
    }

    public virtual void carregarFase(string nome)
    {
	// The camera and collision scripts read this "moto" value in the stage to choose the prefab
	// and find the player object.
	PlayerPrefs.SetInt("moto", motoModelo);
	// Stage and view for final_cena's retry: "fase2_perto" is stage 2, view "perto"; "fase1_pertoo" is "perto" too.
	PlayerPrefs.SetInt("fase", int.Parse(nome.Substring(4, 1)));
	PlayerPrefs.SetString("view", nome.Substring(6).Replace("pertoo", "perto"));
	audio.PlayOneShot(selectFase);
	loading.SetActive(true);
	// DontRequireReceiver means nothing happens and no error is raised if sceneLoader has no
	// CarregarFase method.
	sceneLoader.SendMessage("CarregarFase", nome, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void comprar()
    {
	// With less than 200 cash nothing changes and no sound plays. Example: 250 cash leaves 50 and
	// unlocks bike 2.
	if (PlayerPrefs.GetInt("cash") >= 200)
	{
	    PlayerPrefs.SetInt("cash", (PlayerPrefs.GetInt("cash") - 200));
	    audio.PlayOneShot(coinAudio);
	    PlayerPrefs.SetString("comprado", "moto2");
	    botaoBuy.SetActive(false);
	    botaoPlay.SetActive(true);
	    cash.text = "$ " + PlayerPrefs.GetInt("cash");
	}
    }

    public virtual void comprar3()
    {
	// Same pattern as comprar at a price of 400. Its separate key lets bike 3 be owned alongside
	// bike 2.
	if (PlayerPrefs.GetInt("cash") >= 400)
	{
	    PlayerPrefs.SetInt("cash", (PlayerPrefs.GetInt("cash") - 400));
	    audio.PlayOneShot(coinAudio);
	    PlayerPrefs.SetString("comprado3", "moto3");
	    botaoBuy3.SetActive(false);
	    botaoPlay.SetActive(true);
	    cash.text = "$ " + PlayerPrefs.GetInt("cash");
	}
    }
}
