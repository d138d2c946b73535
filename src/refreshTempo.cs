/*
 * Checkpoint that adds 70 seconds to the shared "tempo_corrida" countdown on each player entry and
 * blinks the checkpoint object.
 */
using UnityEngine;
using System.Collections;

public class refreshTempo : MonoBehaviour {
	
	public AudioClip colect;
	
	public GameObject checkpoint;
	
	void Start () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "jogador")
		{
			PlayerPrefs.SetInt("tempo_corrida", PlayerPrefs.GetInt("tempo_corrida") + 70);

			audio.PlayOneShot(colect);
			
			StartCoroutine(piscarCheck());
		}
	}
	
	IEnumerator piscarCheck()
	{
		// Ten steps of 0.15 s, shown on even steps and hidden on odd ones, leave the checkpoint
		// hidden after 1.5 s.
		for(int i = 0; i<10; i++)
		{
			if(i%2==0)
				checkpoint.gameObject.SetActive(true);
			else
				checkpoint.gameObject.SetActive(false);
				
			yield return new WaitForSeconds(0.15f);
		}
	}
	
}
