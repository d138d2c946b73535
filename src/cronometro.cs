/*
 * Counts a race timer down in PlayerPrefs key "tempo_corrida". It starts at 70 and drops by one
 * each second after the first.
 */
using System;
using UnityEngine;

[System.Serializable]
public class cronometro : MonoBehaviour
{
    public virtual void Start()
    {
	PlayerPrefs.SetInt("tempo_corrida", 70);
	InvokeRepeating("tempo", 1, 1);
    }

    public virtual void tempo()
    {
	PlayerPrefs.SetInt("tempo_corrida", (PlayerPrefs.GetInt("tempo_corrida") - 1));
	print(PlayerPrefs.GetInt("tempo_corrida"));
    }
}
