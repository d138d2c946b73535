/*
 * Shows the ads object on every other scene start, using PlayerPrefs key "ads" as a counter.
 * Starting from 0, one run stores 1 and the next shows the ad and stores 0.
 */
using System;
using UnityEngine;

[System.Serializable]
public class controleAds : MonoBehaviour
{
    public int controle;
    public GameObject ads;
    public virtual void Start()
    {
	if (PlayerPrefs.GetInt("ads") == 1)
	{
	    Instantiate(ads, transform.position, transform.rotation);
	    PlayerPrefs.SetInt("ads", 0);
	}
	else
	{
	    controle = PlayerPrefs.GetInt("ads");
	    controle++;
	    PlayerPrefs.SetInt("ads", controle);
	}
	print(PlayerPrefs.GetInt("ads"));
    }
}
