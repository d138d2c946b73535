/*
 * Keeps the menu camera at a fixed offset, posicao, from the assigned carro object every frame.
 */
using System;
using UnityEngine;

[System.Serializable]
public class cameraMenu : MonoBehaviour
{
    public GameObject carro;
    public Vector3 posicao;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
	transform.position = (carro.transform.position + posicao);
    }
}
