using UnityEngine;
using UnityEngine.EventSystems;

public class BuildingScript : MonoBehaviour {

	private GameManager gmScript;

	public int buildPos;//sonradan set ediyirz.
	public int CurrentCustomer;//şu an kaçtane müşteri var
	public int maxCustomer;//bu görsel;
	private TextMesh txtMusteri;//müşteri sayısını gösteren text
	public Transform progressBar;//geçen hazırlık süresini gösterir
	private Vector3 backPos;//düzgün çalışması için gerekli
	public int buildFee;//Ev için alınacak sabit ücret üreticiye
	public float buildWaitTime;//ev inşaat süresi
	public int buildUpdate;//Bina update'e girmek için kullanılacak
	public int buildTypeID;//images'deki hangi bina sirasiyla 0-8 arasında.
	public int buildPublicType;//rasgele mi pizzacı mı vs.
	public float buildProgress;//inşaat süresi
	public bool isWorking;
	private bool isUpdating;//binalar birbirini güncelliyor

	private AutoDestroy destroyscript;

	// Use this for initialization
	void Start () {
		gmScript = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		// Depends on the prefab's child order: child 1 holds the TextMesh and child 3 holds the
		// bar.
		txtMusteri = gameObject.transform.GetChild(1).GetComponent<TextMesh>();
		progressBar = gameObject.transform.GetChild (3);
		// The bar's position at full scale is cached so SetProgress can shift it back to the left
		// edge.
		backPos = progressBar.position;
		ToggleObject (false);

		// The construction effect is placed half a unit lower and removed once the build finishes.
		GameObject constructionObj = Instantiate (Resources.Load ("prefabs/construction", typeof(GameObject)), transform.position-new Vector3(0,0.5f,0), transform.rotation) as GameObject;
		destroyscript = constructionObj.GetComponent<AutoDestroy>();
	}

	void ToggleObject(bool show){
		transform.GetComponent<SpriteRenderer> ().enabled = show;
		transform.GetComponent<BoxCollider2D> ().enabled = show;
		transform.GetChild (0).GetComponent<CircleCollider2D> ().enabled = show;
	}

	public void StartUpdate(){
		isWorking = false;
		isUpdating = true;
	}

	void OnMouseDown(){
		// Taps that land on a selected UI element do not open the building's info panel.
		if (EventSystem.current.currentSelectedGameObject==null) {
			gmScript.UpdateBilgi (this, buildTypeID,buildUpdate);
		}
	}

	public void BinayiSat(){
		// A shop can only be sold while it is empty, so customers inside never point at a
		// destroyed building.
		if (CurrentCustomer <= 0) {
			if(gmScript.binaSat (transform.position,buildPos)){
				Destroy (gameObject);
			}
		}
	}

	/// <summary>
	/// Scaling happens around the centre. The bar is reset first, then moved left so its left edge
	/// stays put. Example: scale 0.5 moves it left by 0.495.
	/// </summary>
	void SetProgress(float newscale)
	{
		progressBar.position = backPos;
		progressBar.localScale = new Vector3(newscale, 1, 1);
		backPos = progressBar.position;
		progressBar.position -= new Vector3((1-newscale)*0.99f, 0, 0);
	}

	void yeniobje(int sayi){
		int id = buildTypeID + 1;
		// Builds the prefab path from the 1-based type and the level. Example: type 2 at level 3
		// gives "prefabs/bina_03_3".
		GameObject building = Instantiate (Resources.Load ("prefabs/bina_0"+id+"_"+sayi, typeof(GameObject)), transform.position, transform.rotation) as GameObject;
		building.transform.parent = transform.parent;
		BuildingScript bscript = building.GetComponent<BuildingScript> ();
		// The replacement keeps the same lot index so later sales and customer lookups stay
		// consistent.
		bscript.buildPos = buildPos;
		destroyscript = building.GetComponent<AutoDestroy>();
		Destroy (gameObject);
	}

	// Update is called once per frame
	void Update () {
		if (!gmScript.gamePaused) {
				
			if (isUpdating) {
				isUpdating = false;
				// The object is swapped for the prefab of the next level, and the new one starts
				// building from zero.
				yeniobje (buildUpdate);
			}
		
			if (buildProgress < 1) {
				// Progress grows by 0.6 a second of game time (gamespeed reaches it through
				// Time.timeScale), so a build takes about 1.7 s at any frame rate.
				buildProgress += 0.6f * Time.deltaTime;
				SetProgress (buildProgress);
				txtMusteri.text = (buildProgress * 100).ToString ("0") + "%";
			} else {
				// Runs only once: the shop is shown and turned on the first frame that progress
				// reaches 1.
				if (!isWorking) {
					isWorking = true;
					if (destroyscript) {
						destroyscript.DestroyIt ();
					}
					ToggleObject (true);
				}
				string tempStr = CurrentCustomer + " / " + maxCustomer;		
				// The bar is only redrawn when the customer count changes, so the layout is not
				// reset every frame.
				if (txtMusteri.text != tempStr) {
					txtMusteri.text = tempStr;
					// A zero maxCustomer would divide by zero here.
					float newscale = (float)CurrentCustomer / maxCustomer;
					SetProgress (newscale);
				}
			}
		}
	}
}
