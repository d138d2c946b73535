/*
 * Each frame, turns the horizontal and vertical input axes into a force on this object's
 * rigidbody. Example: full right with speed 10 pushes with (10, 0, 0).
 */
using System;
using UnityEngine;

[System.Serializable]
public class controlBola : MonoBehaviour
{
    public float horizontal;
    public float vertical;
    public Vector3 movimento;
    public int speed;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
	horizontal = Input.GetAxis("Horizontal");
	vertical = Input.GetAxis("Vertical");
	movimento = new Vector3(horizontal, 0, vertical);
	rigidbody.AddForce((movimento * speed));
    }
}
