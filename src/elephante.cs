/*
 * When an object tagged jogador enters this trigger, plays the attached audio and spawns two
 * copies of elefante at pos1 and pos2.
 */
using UnityEngine;

public class elephante : MonoBehaviour {

    public GameObject pos1;
    public GameObject pos2;
    public GameObject elefante;


    // Use this for initialization
    void Start () {
		
	}
	
	void OnTriggerEnter (Collider other) {
        if(other.tag == "jogador")
        {
            GetComponent<AudioSource>().Play();
            GameObject obj1 = Instantiate(elefante,pos1.transform.position,pos1.transform.rotation);
            GameObject obj2 = Instantiate(elefante,pos2.transform.position,pos2.transform.rotation);
            // Every entry spawns a new pair, and each copy is removed after 7 seconds.
            Destroy(obj1,7);
            Destroy(obj2,7);
        }
	}
}
