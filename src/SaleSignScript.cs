using UnityEngine;

/// <summary>
/// The sale icon of a free lot: tapped while the icons are shown, it buys the chosen shop there.
/// </summary>
public class SaleSignScript : MonoBehaviour {

	private GameManager gmScript;

	public int buildPos;//hangi yer

	void Start () {
		gmScript = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	void OnMouseDown(){
		// The lot is taken once the shop is bought, so its icon goes.
		if (gmScript.binaAl (transform.position, buildPos)) {
			Destroy (gameObject);
		}
	}
}
