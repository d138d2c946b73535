/*
 * Deactivates the object this script is on two seconds after it starts.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class desligarObjeto : MonoBehaviour
{
    public virtual void Start()
    {
	StartCoroutine(desligar());
    }

    public virtual IEnumerator desligar()
    {
	yield return new WaitForSeconds(2);
	gameObject.SetActive(false);
    }
}
