/*
 * Moves one customer along a chain of waypoints and sends it into the buildings and stoppers it
 * touches. GameManager fills ShopEntered, stopperEntered, waypoint_num, startBudget and
 * WayToFollow, then calls getReady; Update does nothing before that. Update either walks the path
 * or, while inShop or ActuallyNotInShop is set, runs a walk-in, wait and walk-out cycle that
 * OnTriggerEnter2D starts after charging the fee.
 */
using UnityEngine;

public class CharacterScript : MonoBehaviour {

	public float speed = 1.0f;
	public int waypoint_num = 2;//waypoint sayısı GameManager'da ayarlanıyor.
	public Vector3 nextpos;
	public Transform[] paths;
	public int current = 0;//önemli ekrandaki yan cadde sayısını belirler
	/// <summary>
	/// 99 is a marker, not a time: while timer is 99 the customer walks toward buildpos, and any
	/// other positive value counts down the stay and turns back into 99 at zero.
	/// </summary>
	public float timer = 2.0f;
	public bool inShop = false;
	public bool[] ShopEntered;

	/// <summary>
	/// Indexed by buildPublicType, so a customer visits at most one building of each public type.
	/// </summary>
	public bool[] typeEntered=new bool[27];

	private BuildingScript bScript;
	public int money;
	public int startBudget = 100;
	public GameManager gmScript;

	/* stopper için */
	public StopperManager smScript;
	private int currentBuildPos = 99;
	public Transform moneyBar;
	public bool[] stopperEntered;
	/// <summary>
	/// temppos is where a visit ends and buildpos the current target; buildpos becomes temppos on
	/// the first arrival, so arriving while they are equal ends the visit.
	/// </summary>
	public Vector3 temppos,buildpos;
	public bool inStopper;
	public float waittime;

	public bool isStarted;
	public int WayToFollow;
	public bool iAmFree = true;
	public bool ActuallyNotInShop;
	AudioSource audio;

	// Use this for initialization
	void Start () {
		gmScript = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		smScript = GameObject.Find ("StopperManager").GetComponent<StopperManager> ();
		moneyBar = gameObject.transform.GetChild(0);
		audio = GetComponent<AudioSource> ();
	}

	/// <summary>
	/// Finds waypoints 1 to waypoint_num of route WayToFollow by name and leaves current at 1, so
	/// paths[current - 1] is the waypoint being walked to.
	/// </summary>
	public void getReady(){
		paths = new Transform[waypoint_num];
		for (int i = 0; i < waypoint_num; i++) {
			paths[i] = GameObject.Find ("waypoint_" + WayToFollow + "_00" + (i + 1)).transform;
		}
		nextpos = paths[current].position;
		current++;
		money = startBudget;
		isStarted = true;
	}

	// Update is called once per frame
	void Update () {
		if (isStarted) {
			// Bar width is the share of the budget left: 30 of 100 gives 0.3.
			float newscale =(float) money / startBudget;
			moneyBar.localScale = new Vector3(newscale, 1, 1);
			if (inShop || ActuallyNotInShop) {
				if(timer > 0){
					if(timer==99){
						if (buildpos != Vector3.zero) {
							float distance = Vector2.Distance (transform.position, buildpos);
							if (distance > 0.1f) {
								GetComponent<Rigidbody2D> ().isKinematic = false;
								float movedist = speed * Time.deltaTime * 5;
								transform.position = Vector3.MoveTowards (transform.position, buildpos, movedist);	
							} else {
								if(buildpos!=temppos){
									buildpos=temppos;
									if(!inStopper){
										// A shop stay lasts buildWaitTime with the sprite hidden;
										// a stopper stay lasts waittime, and if that is 0 the
										// timer stays 99, so the customer turns straight back.
										timer = bScript.buildWaitTime;
										GetComponent<Rigidbody2D> ().isKinematic = true;
										transform.GetComponent<SpriteRenderer> ().enabled = false;
									}else{
										if(waittime!=0){
											timer = waittime;
											waittime = 0;
										}
										ActuallyNotInShop = true;
										inShop = false;
									}
								}else{
									// Clears the targets so a later trigger can start a new visit,
									// and frees the shop slot or the stopper.
									buildpos = Vector3.zero;
									temppos = Vector3.zero;
									inShop = false;
									iAmFree = true;
									ActuallyNotInShop = false;
									if(!inStopper){
										bScript.CurrentCustomer--;
										GetComponent<Rigidbody2D> ().isKinematic = false;
										transform.GetComponent<SpriteRenderer> ().enabled = true;
									}else{
										smScript.BinadanCik(currentBuildPos);
										inStopper = false;
									}
								}
							}
						}
					}else{
						timer -= Time.deltaTime;
						if (timer <= 0) {
							timer = 99;
						}
					}
				}
			} else {
			
				float distance = Vector2.Distance (transform.position, nextpos);
				// Within 0.5 units the next waypoint is taken; after the last one the customer is
				// destroyed.
				if (distance > 0.5f) {
					GetComponent<Rigidbody2D> ().isKinematic = false;
					float movedist = speed * Time.deltaTime;
					transform.position = Vector2.MoveTowards (transform.position, nextpos, movedist);	
					transform.rotation = paths [current - 1].rotation;
				} else {
					GetComponent<Rigidbody2D> ().isKinematic = true;
					if (paths.Length > current) {
						nextpos = paths [current].position;
						current++;
					} else {
						Destroy(this.gameObject);
					}
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (!inShop && iAmFree) {
			bScript = other.transform.parent.GetComponent<BuildingScript>();
			currentBuildPos = bScript.buildPos;
			int binatype=bScript.buildPublicType;
			// Each place and each type is entered once, and a customer with no money left enters
			// nothing.
			if (!ShopEntered [currentBuildPos] && !typeEntered[binatype] && money!=0) {
				if (bScript.CurrentCustomer < bScript.maxCustomer && bScript.isWorking) {
					timer=99;
					temppos = transform.position;
					buildpos = other.transform.position;
					// When short, the customer pays what is left: money 30 against a fee of 40
					// pays 30 and leaves 0.
					if (money - bScript.buildFee < 0) {
						gmScript.money += money;
						gmScript.moneyOfTheLevel += money;
						money = 0;
					} else {
						gmScript.money += bScript.buildFee;
						gmScript.moneyOfTheLevel += bScript.buildFee;
						money -= bScript.buildFee;
					}
					if (PlayerPrefs.GetInt ("SoundEnabled") == 1) {
						audio.Play ();
					}
					bScript.CurrentCustomer ++;
					ShopEntered [currentBuildPos] = true;
					typeEntered [binatype] = true;
					inShop = true;
				}
				else if (!stopperEntered [currentBuildPos]) {
					if(smScript.BinayaGir(currentBuildPos)){
						stopperEntered [currentBuildPos] = true;
						inShop = true;
						inStopper = true;
						iAmFree = false;
						temppos = GameObject.Find("bback_"+currentBuildPos).transform.position;
						buildpos = smScript.BinaPosGetir(currentBuildPos);
						waittime = smScript.GetWaitTime(currentBuildPos);
						timer=99;
					}
				}
			}
		}

	}
}
