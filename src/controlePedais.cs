using UnityEngine;

/// <summary>
/// Called by the on-screen accelerator and brake: writes the "acelerando" state that movimentoPlayer and
/// movimentoFP read on every step.
/// </summary>
public class controlePedais : MonoBehaviour {

	public void acelerar () { PlayerPrefs.SetString("acelerando", "true"); }

	public void soltar () { PlayerPrefs.SetString("acelerando", "false"); }

	public void freiar () { PlayerPrefs.SetString("acelerando", "freiar"); }
}
