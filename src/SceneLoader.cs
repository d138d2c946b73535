using UnityEngine;

/// <summary>
/// Loads a scene by name; escolha and final_cena send it "CarregarFase", final_tuktuk calls it.
/// </summary>
public class SceneLoader : MonoBehaviour {

	public void CarregarFase(string fase)
	{
		Application.LoadLevel(fase);
	}
}
