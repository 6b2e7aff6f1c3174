/*
 * Runs the money, day and level loop and the panels that drive it. Tables indexed by building type
 * (rows 0–8) and upgrade step (columns 0–2) give prices, fees and customer counts, and YerDurumlar
 * records which type stands on each place. Each second YeniMusteri spawns customers for the
 * current day. Update starts the next day once the customers group is empty and ends the level
 * when moneyOfTheLevel reaches goalOfTheLevel. UpdateBilgi stores currentbuild, sellprice and
 * updateprice for UpdateOnay, SatisOnay and binaSat.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using GoogleMobileAds.Api;

public class GameManager : MonoBehaviour {

	/* bütün dükkanın listesi ve yerden kazanılacak para girilir*/
	int[,] BinaMusteriler = new int[,]{{4,8,12},{6,12,18},{6,12,18},{8,16,24},{10,20,30},{12,24,36},{10,20,30},{14,28,42},{12,24,36}};
	int[,] BinaUcretler = new int[,]{{40,60,100},{30,45,75},{50,75,125},{60,90,150},{60,90,150},{70,105,175},{100,150,250},{200,300,500},{300,450,750}};
	/// <summary>
	/// Column 0 is the purchase price and columns 1 and 2 the two upgrades; a building sells for
	/// half of all it cost, e.g. type 0 fully upgraded sells for (1000 + 1500 + 2500) / 2 = 2500.
	/// </summary>
	int[,] BinaUpdateCosts =new int[,]{{1000,1500,2500},{1200,1650,2750},{1500,2250,3750},{3500,5000,7500},{4500,7000,8500},{6000,8000,10000},{9000,12000,16000},{13000,18000,25000},{16000,23000,35000}};
	/// <summary>
	/// One entry per place, holding the type built there or 999 when empty, so buildPos must stay
	/// below 20.
	/// </summary>
	int[] YerDurumlar = new int[] {999,999,999,999,999,999,999,999,999,999,999,999,999,999,999,999,999,999,999,999};
	//999 üzeri yeri boş gösterir
	/* //////////////////////////////// */

	public int money = 9000;//paraya yazan şey
	public int currentDay = 1;//Kaçıncı günü oynadığı
	/// <summary>
	/// Length is the number of days. Each entry is checked before a wave, so with 2 routes and a
	/// target of 5 the day spawns 2, 4, then 6 customers.
	/// </summary>
	public int[] gunMusteri=new int[]{};//bu günlerde kaç müşteri girecek
	public int gamespeed = 1;
	int aktifbina;//şu an satın alınacak bina
	private List<GameObject> tumbinalar=new List<GameObject>();
	public Transform canvas;
	/// <summary>
	/// Read at currentDay - 1, so it needs an entry for every day in gunMusteri.
	/// </summary>
	public int[] CustomerBudgets;
	int bugunMusteri=0;
	/// <summary>
	/// gunBaslat lets spawning begin; gunBasladi is set by the first spawn, so Update cannot end a
	/// day before anyone has appeared.
	/// </summary>
	bool gunBasladi=false;
	bool gunBaslat=false;
	bool placeListOpened=false;
	bool stopperListOpened=false;
	BuildingScript currentbuild;

	int sellprice;
	int updateprice;

	GameObject saleicons,panelconfirm,panelplacelist,panelupdate,panelsell,panelstoppers,panelsil,panelstpconfirm;
	GameObject panelLevelEnd,btnStartDay;

	//text objeleri
	Text txt_money,txt_day;
	Text paneltxt_cost,paneltxt_fee,paneltxt_customer;
	Text pupdatetxt_cost,pupdatetxt_fee,pupdatetxt_customer;
	Text plevel;

	public int levelNum=1;
	public int moneyOfTheLevel=0;
	public int goalOfTheLevel;//Bu level için kazanılması gereken para
	ProgressBar.ProgressRadialBehaviour goalbar;

	/* ***** Oyun Değişkenleri **** */
	public bool gamePaused;
	public GameObject[] characters;
	public float timer;//mağaza butonlarını yenilemek için
	/// <summary>
	/// Points per route, counting its _000 spawn point; route i walks waypointNums[i - 1] - 1
	/// further points.
	/// </summary>
	public int[] waypointNums;//her waypointten kaç nokta olacak
	public int PlaceCount;//kaç ev olacak
	/* ************* */

	/* ** REKLAM ** */
	BannerView bannerView;
	bool isPremium=false;
	InterstitialAd interstitial;
	string levelReachedKey = "blmnrd_37";
	/* ************ */

	// Use this for initialization
	void Start () {
		// Panels are looked up while still active, since GameObject.Find skips inactive objects,
		// and hidden only afterwards. The tumbinalar order must match the table rows, because
		// binaAl uses aktifbina for both.
		saleicons = GameObject.Find ("saleicons");
		tumbinalar.Add(Resources.Load ("prefabs/bina_01_1",typeof(GameObject)) as GameObject);
		tumbinalar.Add(Resources.Load ("prefabs/bina_02_1",typeof(GameObject)) as GameObject);
		tumbinalar.Add(Resources.Load ("prefabs/bina_03_1",typeof(GameObject)) as GameObject);
		tumbinalar.Add(Resources.Load ("prefabs/bina_04_1",typeof(GameObject)) as GameObject);
		tumbinalar.Add(Resources.Load ("prefabs/bina_05_1",typeof(GameObject)) as GameObject);
		tumbinalar.Add(Resources.Load ("prefabs/bina_06_1",typeof(GameObject)) as GameObject);
		tumbinalar.Add(Resources.Load ("prefabs/bina_07_1",typeof(GameObject)) as GameObject);
		tumbinalar.Add(Resources.Load ("prefabs/bina_08_1",typeof(GameObject)) as GameObject);
		tumbinalar.Add(Resources.Load ("prefabs/bina_09_1",typeof(GameObject)) as GameObject);
		satisikonlari (false);

		txt_money = GameObject.Find ("txt_money").GetComponent<Text>();
		txt_day = GameObject.Find ("txt_day").GetComponent<Text>();
		txt_day.text = currentDay + " / " + gunMusteri.Length;

		// Runs on scaled time, so it speeds up with gamespeed and stops while paused.
		InvokeRepeating ("YeniMusteri", 1, 1);

		paneltxt_cost = GameObject.Find ("pinf_txt_cost").GetComponent<Text> ();
		paneltxt_fee = GameObject.Find ("pinf_txt_fee").GetComponent<Text> ();
		paneltxt_customer = GameObject.Find ("pinf_txt_customer").GetComponent<Text> ();
		pupdatetxt_cost = GameObject.Find ("pupdate_txt_cost").GetComponent<Text> ();
		pupdatetxt_fee = GameObject.Find ("pupdate_txt_fee").GetComponent<Text> ();
		pupdatetxt_customer = GameObject.Find ("pupdate_txt_customer").GetComponent<Text> ();

		btnStartDay = GameObject.Find ("btn_startDay");
		panelconfirm = GameObject.Find ("panel_confirmDialog");
		panelplacelist = GameObject.Find ("panel_placeList");
		panelupdate = GameObject.Find ("panel_update");
		panelsell = GameObject.Find ("panel_sell");
		panelsil = GameObject.Find ("panel_sil");
		panelstoppers = GameObject.Find ("panel_stoppers");
		panelstpconfirm = GameObject.Find ("panel_stopperConfirm");
		panelLevelEnd = GameObject.Find ("panel_levelEnd");
		panelLevelEnd.SetActive (false);

		panelAc (0);

		goalbar = GameObject.Find("GoalBarObject").GetComponent<ProgressBar.ProgressRadialBehaviour>();
		GameObject.Find ("btn_speed_001").GetComponent<Image> ().color = new Color (1.0f, 0.65f, 0.65f, 1.0f);

		SetGameSpeed (1);

		if (PlayerPrefs.GetInt ("belralin_rads_rmvd_3738") == 1) {
			isPremium = true;
		} else {
			GameObject.Find ("btn_speed_002").SetActive(false);
			GameObject.Find ("btn_speed_003").SetActive(false);
		}

		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
	}

	// Update is called once per frame
	void Update () {
		txt_money.text = money.ToString ();
		/* Son müşteri çıkmadan yeni gün başlamasın */
		if (GameObject.Find ("customers").transform.childCount <= 0 && gunBasladi) {
			gunBasladi = false;
			gunBaslat = false;
			YeniGun ();
		}

		// Percent of the goal reached, e.g. 1500 earned of 6000 gives 25.
		goalbar.Value = (float)moneyOfTheLevel / goalOfTheLevel * 100;

		/* level bitirme */
		if (moneyOfTheLevel >= goalOfTheLevel && !panelLevelEnd.activeSelf) {
			levelBitir (true);
		}
		timer += Time.deltaTime;
		if (placeListOpened && timer >= 1) {
			ButonYenile ();	
			timer = 0;
		}
	}

	public void RequestBanner()
	{
		bannerView.Show ();

		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")
				.AddTestDevice("YOUR_TEST_DEVICE_ID")
				.Build();
		
		bannerView.LoadAd(request);
	}

	public void HideBanner(){
		bannerView.Hide ();
	}

	void RequestInterstitial(){

		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder()
				.AddTestDevice("SIMULATOR")
				.AddTestDevice("YOUR_TEST_DEVICE_ID")
				.Build();
		interstitial.LoadAd (request);

	}
	void ShowInterstitial(){
		// interstitial stays null until RequestInterstitial first runs on day 2, so earlier calls
		// do nothing.
		if (interstitial != null && interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}

	/// <summary>
	/// Hides either the fail parts or the complete parts of the end panel. panelAc runs before
	/// SetGameSpeed(0) because panelAc does nothing while paused.
	/// </summary>
	void levelBitir(bool completed){
		panelAc (0);
		panelLevelEnd.SetActive (true);
		if (completed) {
			GameObject.Find ("txtheader_fail").SetActive (false);
			GameObject.Find ("plend_gobj_fail").SetActive (false);
			GameObject.Find("plend_txt_cdays").GetComponentInChildren<Text>().text = currentDay + " / " + gunMusteri.Length + " days";
			// Only the highest level reached is saved under levelReachedKey.
			if (levelNum > PlayerPrefs.GetInt (levelReachedKey, 0)) {
				PlayerPrefs.SetInt (levelReachedKey, levelNum);
			}
		} else {
			GameObject.Find ("txtheader_complete").SetActive (false);
			GameObject.Find ("plend_gobj_comp").SetActive (false);
		}
		GameObject.Find("plend_txt_mearned").GetComponentInChildren<Text>().text = moneyOfTheLevel+" $";
		GameObject.Find("plend_txt_lgoal").GetComponentInChildren<Text>().text = goalOfTheLevel+" $";
		SetGameSpeed (0);
		ShowInterstitial ();

	}

	/// <summary>
	/// Speed 0 pauses, and panelAc(0) runs while gamePaused still holds its old value.
	/// fixedDeltaTime follows timeScale, e.g. speed 2 gives 0.04, so the fixed step scales with the
	/// speed. A btn_speed_00 button must exist for both the old speed and the new one.
	/// </summary>
	public void SetGameSpeed(int gspeed){
		if (gspeed == 0) {
			panelAc(0);
			gamePaused = true;
		} else {
			gamePaused = false;
		}
		GameObject.Find ("btn_speed_00" + gamespeed).GetComponent<Image> ().color = Color.white;
		GameObject.Find ("btn_speed_00" + gspeed).GetComponent<Image> ().color = new Color (1.0f, 0.65f, 0.65f, 1.0f);
		gamespeed = gspeed;
		Time.timeScale = gamespeed;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
	}

	/// <summary>
	/// Running out of days ends the level as failed. Ads alternate: an even day loads one and the
	/// next odd day shows it, e.g. day 2 loads and day 3 shows.
	/// </summary>
	void YeniGun(){
		if (currentDay == gunMusteri.Length) {
			levelBitir(false);
		} else {
			btnStartDay.SetActive (true);
			bugunMusteri = 0;
			currentDay++;
			txt_day.text = currentDay + " / " + gunMusteri.Length;
			if (currentDay % 2 == 1) {
				ShowInterstitial ();
			} else {
				RequestInterstitial ();
			}
		}
	}

	public void GunBaslat(){
		gunBaslat = true;
		btnStartDay.SetActive (false);
	}

	/// <summary>
	/// Each call adds one customer per route, so the day's count rises by waypointNums.Length at a
	/// time. The arrays are sized PlaceCount because customers index them by buildPos.
	/// </summary>
	void YeniMusteri(){
		if (gunMusteri [currentDay - 1] > bugunMusteri && gunBaslat) {
			for(int i=1;i<waypointNums.Length+1;i++){
				int j = UnityEngine.Random.Range(0,characters.Length);
				GameObject tempCharacter = Instantiate(characters[j], GameObject.Find("waypoint_"+i+"_000").transform.position, Quaternion.identity) as GameObject;
				tempCharacter.transform.parent = GameObject.Find ("customers").transform;
				CharacterScript person=tempCharacter.GetComponent<CharacterScript>();
				person.ShopEntered=new bool[PlaceCount];
				person.stopperEntered = new bool[PlaceCount];
				person.waypoint_num=waypointNums[i-1]-1;
				person.startBudget=CustomerBudgets[currentDay-1];
				person.WayToFollow = i;
				person.getReady();
				bugunMusteri++;
				gunBasladi = true;
			}
		}
	}

	/// <summary>
	/// Dims a type's button when money is below its purchase price.
	/// </summary>
	public void ButonYenile(){
		for(int i=0;i<9;i++){
			GameObject.Find ("btn_evkur"+i).GetComponent<Button> ().image.color = Color.white;
			if (money < BinaUpdateCosts [i, 0]) {
				GameObject.Find ("btn_evkur"+i).GetComponent<Button> ().image.color = new Color(0.8f,0.8f,0.8f,0.5f);
			}
		
		}
	}

	/// <summary>
	/// Charges column 0 of the type last chosen in EvKur; when money is short it changes nothing
	/// and returns false.
	/// </summary>
	public bool binaAl(Vector3 position,int buildPos){
		if (money >= BinaUpdateCosts [aktifbina, 0]) {
			YerDurumlar[buildPos]=aktifbina;
			money-=BinaUpdateCosts[aktifbina,0];
			GameObject building = Instantiate (tumbinalar[aktifbina], position, Quaternion.identity) as GameObject;
			building.transform.parent=GameObject.Find("buildings").transform;
			BuildingScript bscript = building.GetComponent<BuildingScript> ();
			bscript.buildPos=buildPos;
			satisikonlari (false);
			return true;
		}
		return false;
	}

	/* para harcama (stopper için) */
	public bool paraHarca(int miktar){
		if(money >= miktar){
			money -= miktar;
			return true;
		}
		return false;
	}

	/* tam para */
	public void ParaKazan (int miktar){
		money += miktar;
	}

	/// <summary>
	/// Places a sale sign on the vacated place and pays the sellprice stored by the last
	/// UpdateBilgi call, so UpdateBilgi must have run for this building. Always returns true.
	/// </summary>
	public bool binaSat(Vector3 position,int buildPos){
		satisikonlari (true);
		GameObject saleSign = Instantiate (Resources.Load("prefabs/salesign",typeof(GameObject)), position, Quaternion.identity) as GameObject;
		saleSign.transform.parent=saleicons.transform;
		saleSign.GetComponent<SaleSignScript> ().buildPos = buildPos;
		satisikonlari (false);
		money += sellprice;
		YerDurumlar[buildPos] =999; //kaldırıyoruz
		UpdateIptal ();
		return true;
	}

	/* Bina Update'i detayları */
	public void UpdateBilgi(BuildingScript bs,int btype,int update){//update 3 sa satılaksa
		panelAc (0);
		currentbuild = bs;
		sellprice = BinaUpdateCosts [btype, 0];
		if (update > 1) {
			sellprice += BinaUpdateCosts [btype, 1];
			if (update == 3) {
				sellprice += BinaUpdateCosts [btype, 2];
			}
		}
		sellprice = sellprice / 2;

		if (update < 3) {
			panelAc(3);

			GameObject.Find("pupdate_btn_sell").GetComponentInChildren<Text>().text="Sell ("+sellprice+" $)";

			Button btn = GameObject.Find ("pupdate_btn_ok").GetComponent<Button> ();
			btn.interactable = false;
			updateprice = BinaUpdateCosts [btype, update];
			pupdatetxt_cost.text = BinaUpdateCosts [btype, update] + " $";
			pupdatetxt_fee.text = BinaUcretler [btype, update] + " $";
			pupdatetxt_customer.text = BinaMusteriler [btype, update] + "";
			if (money >= BinaUpdateCosts [btype, update]) {
				btn.interactable = true;
			}	
		} else {
			panelAc(4);
			GameObject.Find("psell_btn_sell").GetComponentInChildren<Text>().text="Sell ("+sellprice+" $)";
		}
	}

	/// <summary>
	/// 0 closes everything. 1 opens the buy confirm and marks the list as open for refreshing. 2 to
	/// 7 open the list, update, sell, stoppers, sil and stopper-confirm panels, and 7 keeps the
	/// stoppers panel up. Ignored while paused.
	/// </summary>
	public void panelAc(int type){
		if (!gamePaused) {
				panelupdate.SetActive (false);
				panelsell.SetActive (false);
				panelstpconfirm.SetActive (false);
				panelsil.SetActive (false);
				placeListOpened = false;
				if (type != 7) {
					panelstoppers.SetActive (false);
				}

				if (type != 1) {
						panelconfirm.SetActive (false);
						panelplacelist.SetActive (false);
						if (type == 2) {
								panelplacelist.SetActive (true);
						} else if (type == 3) {
								panelupdate.SetActive (true);
						} else if (type == 4) {
								panelsell.SetActive (true);
						} else if (type == 5) {
								panelstoppers.SetActive (true);
						} else if (type == 6) {
								panelsil.SetActive (true);
						} else if (type == 7) {
								panelstpconfirm.SetActive (true);
						}
				} else {
						panelconfirm.SetActive (true);
						placeListOpened = true;
				}
		}
	}

	/// <summary>
	/// Upgrades only a building with no customers and charges the updateprice stored by
	/// UpdateBilgi. StartUpdate makes the building replace itself on its next unpaused frame.
	/// </summary>
	public void UpdateOnay(){
		panelAc (0);
		/* paraHarca komutu ile stopper stopAlmasın diye kontrol yetli */
		if (currentbuild.CurrentCustomer <= 0) {
			currentbuild.buildUpdate++;
			currentbuild.StartUpdate();
			money -= updateprice;
		}

	}

	public void SatisOnay(){
		currentbuild.BinayiSat ();
	}

	public void UpdateIptal(){
		panelAc (0);
	}

	/* ev kur (tıklanırsa sate onay gelecek ve eve tıklancak )*/
	public void EvKur(int type){
		aktifbina = type;
		paneltxt_cost.text = BinaUpdateCosts [aktifbina, 0] + " $";
		paneltxt_fee.text = BinaUcretler [aktifbina, 0] + " $";
		paneltxt_customer.text = BinaMusteriler [aktifbina, 0] + "";
		panelAc (1);
	}

	/// <summary>
	/// With enough money this raises the sale icons; nothing is charged here.
	/// </summary>
	public void EvOnayla() {//Bunun adi magaza onaybu yapar
		panelAc (0);
		if (money >= BinaUpdateCosts [aktifbina, 0]) {
			satisikonlari (true);
		} else {
			GameObject errorMsg=Instantiate(Resources.Load("prefabs/errormsg",typeof(GameObject)),transform.position,Quaternion.identity) as GameObject;
			errorMsg.transform.SetParent(canvas, false);
			errorMsg.transform.GetChild(0).GetComponent<Text>().text="You don't have enough money to buy this building.";
		}
	}

	public void EvListe(){
		if (!placeListOpened) {
			panelAc(2);
			placeListOpened = true;
			ButonYenile ();
		} else {	
			panelAc(0);
		}
	}

	public void StopperListe(){
		stopperListOpened = !stopperListOpened;
		if (stopperListOpened) {
			panelAc(5);
		} else {
			panelAc(0);
		}
	}

	public void satisikonlari(bool show){
		Vector3 SatisIkonPos=saleicons.transform.position;
		if (show) {
			SatisIkonPos.y=6f;
		} else {
			SatisIkonPos.y=60f;
		}
		saleicons.transform.position=SatisIkonPos;
	}
}
