/*
 * Plays an end-of-run sequence when the player reaches this trigger: an explosion flash, a switch
 * from carroOriginal to carro2 and camera2, then a game-over panel whose counter ticks up to the
 * passenger score. Start reads that score from PlayerPrefs and adds it to the saved cash. The two
 * public methods play a click, show loading and pass a scene name to sceneloader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class final_tuktuk : MonoBehaviour
{

    public AudioClip explosaoSound;
    public GameObject explosaoBranca;
    public GameObject fade;
    public GameObject carroOriginal;
    public GameObject carro2;
    public GameObject camera2;

    public AudioClip metalSound;
    public Text count_UI;
    public GameObject gameOver_UI;
    int score = 0;
    public AudioClip scoreSound;
    bool jaEncostou;
    public AudioClip successSound;
    public AudioClip select;
    public GameObject loading;
    public SceneLoader sceneloader;

    // Use this for initialization
    void Start()
    {
        score = PlayerPrefs.GetInt("passageiros");
        PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + PlayerPrefs.GetInt("passageiros"));
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "jogador" && jaEncostou == false)
        {
            // The flag is set before the coroutine starts, so later trigger entries never restart
            // the sequence.
            jaEncostou = true;
            StartCoroutine("efeitoExplosao");
        }
    }

    IEnumerator efeitoExplosao()
    {
        GetComponent<AudioSource>().PlayOneShot(explosaoSound);
        explosaoBranca.SetActive(true);
    
        yield return new WaitForSeconds(1f);
        fade.SetActive(true);
        carroOriginal.SetActive(false);
        carro2.SetActive(true);
        camera2.SetActive(true);
        explosaoBranca.SetActive(false);
        GetComponent<AudioSource>().PlayOneShot(metalSound);
        yield return new WaitForSeconds(3f);

        gameOver_UI.SetActive(true);

        // The bound is inclusive, so a score of 3 shows 0, 1, 2 and 3 with four tick sounds.
        for (int i = 0; i <= score; i++)
        {
            count_UI.text = i.ToString();
            GetComponent<AudioSource>().PlayOneShot(scoreSound);
            // A wait this short ends on the next frame, so the counter advances about one step per
            // frame.
            yield return new WaitForSeconds(0.00001f);
        }

        GetComponent<AudioSource>().PlayOneShot(successSound);

    }


    public void jogarDenovo()
    {
        StartCoroutine(acionar("fase2_perto"));

    }

    public void irMenu()
    {
        StartCoroutine(acionar("escolha"));

    }

    IEnumerator acionar(string fase)
    {

        GetComponent<AudioSource>().PlayOneShot(select);
        yield return new WaitForSeconds(0.05f);
        loading.SetActive(true);
        sceneloader.CarregarFase(fase);

    }
}
