/*
 * Switches to a second camera and plays an ending clip when the player enters this trigger. Start
 * disables camera2 so it stays off until then.
 */
using System;
using UnityEngine;

[System.Serializable]
public class fimGame : MonoBehaviour
{
    public GameObject cameraC;
    public GameObject camera2;
    public AudioClip fim;
    public virtual void Start()
    {
	camera2.active = false;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
	if (other.tag == "jogador")
	{
	    // The active camera is disabled and its music stopped before camera2 takes over, so only
	    // one camera renders.
	    cameraC.active = false;
	    cameraC.audio.Stop();
	    camera2.active = true;
	    audio.PlayOneShot(fim);
	}
    }
}
