/*
 * When the player enters this trigger, spawns the next terrain piece at posGer. The object
 * carrying this script is destroyed ten seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class geraCenario : MonoBehaviour
{
    public GameObject terreno2;
    public GameObject posGer;
    public virtual void Start()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
	if (other.tag == "jogador")
	{
	    // Each entry by a "jogador" collider spawns another copy.
	    Instantiate(terreno2, posGer.transform.position, posGer.transform.rotation);
	    StartCoroutine(destruirCen());
	}
    }

    public virtual IEnumerator destruirCen()
    {
	yield return new WaitForSeconds(10);
	Destroy(gameObject);
    }
}
