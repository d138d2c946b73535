/*
 * Alternates two ad panels every four seconds for ten turns, 40 seconds in all, ending on prop2.
 * baixarGame opens a market page.
 */
using UnityEngine;
using System.Collections;

public class propagandaMenor : MonoBehaviour {
	
	public GameObject prop1;
	
	public GameObject prop2;
	
	void Start () {
		
		prop1.gameObject.SetActive(true);
		
		StartCoroutine(carrosel());
	}
	
	IEnumerator carrosel(){
		for(int i = 0; i<10; i++){
			// Even turns show prop1 and odd turns show prop2.
			if(i%2==0){
				prop1.gameObject.SetActive(true);
				prop2.gameObject.SetActive(false);
			}
			else{
				prop2.gameObject.SetActive(true);
				prop1.gameObject.SetActive(false);		
			}
			yield return new WaitForSeconds(4);
		}
	}
	
	public void baixarGame(){
		
		Application.OpenURL("market://details?id=com.elrevel.terryfire.beatup.shooting");
		
	}
	
}
