/*
 * Extends the track with one of three terrain pieces, chosen at random once in Start, when the
 * player enters this trigger. The object carrying this script is removed six seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class geraCenarioFinal : MonoBehaviour
{
    public GameObject terreno2;
    public GameObject terreno3;
    public GameObject terreno4;
    public GameObject posGer;
    public int escolhaFase;
    public virtual void Start()
    {
	// The integer Range excludes its maximum, so this yields 1 to 30.
	escolhaFase = UnityEngine.Random.Range(1, 31);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
	if (other.tag == "jogador")
	{
	    // Values 1 to 10 give terreno2, 11 to 21 give terreno3 and 22 to 30 give terreno4.
	    // Example: a roll of 15 spawns terreno3.
	    if (escolhaFase <= 10)
	    {
		Instantiate(terreno2, posGer.transform.position, posGer.transform.rotation);
	    }
	    if ((escolhaFase >= 11) && (escolhaFase <= 21))
	    {
		Instantiate(terreno3, posGer.transform.position, posGer.transform.rotation);
	    }
	    if ((escolhaFase >= 22) && (escolhaFase <= 31))
	    {
		Instantiate(terreno4, posGer.transform.position, posGer.transform.rotation);
	    }
	    StartCoroutine(destruirCen());
	}
    }

    public virtual IEnumerator destruirCen()
    {
	yield return new WaitForSeconds(6);
	Destroy(gameObject);
    }
}
