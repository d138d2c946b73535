/*
 * Runs the end screen. Start clears the crash flag, and a click on an object tagged "retry" or
 * "menu" plays the loading animation and a sound. After 0.9 seconds the matching coroutine asks
 * sceneLoader to load either the saved stage or the "escolha" menu.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class final_cena : MonoBehaviour
{
    public GameObject telaLoading;
    public AudioClip motoSom;
    public GameObject sceneLoader;
    public virtual void Start()
    {
	// Reset here so the camera scripts in the next stage don't see a leftover "true" and end it
	// immediately.
	PlayerPrefs.SetString("bateu", "false");
    }

    public virtual void Update()
    {
	if (Input.GetMouseButtonDown(0))
	{
	    RaycastHit hit;
	    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	    // A ray from the main camera through the cursor picks the clicked object; a click on empty
	    // space does nothing.
	    if (Physics.Raycast(ray, out hit))
	    {
		if (hit.transform.tag == "retry")
		{
		    telaLoading.animation.Play();
		    audio.PlayOneShot(motoSom);
		    StartCoroutine(fases());
		}
		if (hit.transform.tag == "menu")
		{
		    telaLoading.animation.Play();
		    audio.PlayOneShot(motoSom);
		    StartCoroutine(menus());
		}
	    }
	}
    }

    public virtual IEnumerator fases()
    {
	// The delay lets the loading animation start before the scene request goes out.
	yield return new WaitForSeconds(0.9f);
	if (PlayerPrefs.GetInt("fase") == 1)
	{
	    if (PlayerPrefs.GetString("view") == "longe")
	    {
		carregarFase("fase1_longe");
	    }
	    if (PlayerPrefs.GetString("view") == "perto")
	    {
		// Stage 1's close view scene is named "fase1_pertoo", which escolha stores as view
		// "perto". A stage or view outside these combinations loads nothing.
		carregarFase("fase1_pertoo");
	    }
	    if (PlayerPrefs.GetString("view") == "fps")
	    {
		carregarFase("fase1_fps");
	    }
	}
	if (PlayerPrefs.GetInt("fase") == 2)
	{
	    if (PlayerPrefs.GetString("view") == "longe")
	    {
		carregarFase("fase2_longe");
	    }
	    if (PlayerPrefs.GetString("view") == "perto")
	    {
		carregarFase("fase2_perto");
	    }
	    if (PlayerPrefs.GetString("view") == "fps")
	    {
		carregarFase("fase2_fps");
	    }
	}
	if (PlayerPrefs.GetInt("fase") == 3)
	{
	    if (PlayerPrefs.GetString("view") == "longe")
	    {
		carregarFase("fase3_longe");
	    }
	    if (PlayerPrefs.GetString("view") == "perto")
	    {
		carregarFase("fase3_perto");
	    }
	    if (PlayerPrefs.GetString("view") == "fps")
	    {
		carregarFase("fase3_fps");
	    }
	}
    }

    public virtual IEnumerator menus()
    {
	yield return new WaitForSeconds(0.9f);
	carregarFase("escolha");
    }

    public virtual void carregarFase(string nome)
    {
	sceneLoader.SendMessage("CarregarFase", nome, SendMessageOptions.DontRequireReceiver);
    }
}
