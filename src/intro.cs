/*
 * Opens one of three menu scenes at random. Random.Range(1,150) with ints gives 1 to 149, so each
 * branch covers about a third.
 */
using UnityEngine;

public class intro : MonoBehaviour {

	public int escolhaFase;

	void Start () {
		escolhaFase = Random.Range(1,150);
	
	}
	
	
	void Update () {
		if(escolhaFase<=50)
			Application.LoadLevel ("menu1");
		if(escolhaFase>=51 && escolhaFase<=100)
			Application.LoadLevel ("menu2");
		if(escolhaFase>=101 && escolhaFase<=150)
			Application.LoadLevel ("menu3");
	}
}
