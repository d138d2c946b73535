using UnityEngine;

/// <summary>
/// Moves this object toward -z by a fixed 0.2 per physics step, starting from its placed position.
/// </summary>
public class movimentoPlayer2 : MonoBehaviour {

   public float movimentoZ; //variável do movimento de z
   public float speed; //velocidade


	void Start () {

		movimentoZ = gameObject.transform.position.z;
}

	void FixedUpdate () 
	{
		movimentoZ = movimentoZ - 0.2f;
		var pos = transform.position;
		pos.z = movimentoZ;
		transform.position = pos;// Jogador anda 
	}
}
