/*
 * Buys, upgrades and sells shops in Level01 by tapping through the places list, the purchase and
 * upgrade panels and the lot markers. The tests then check the screen, the money and the shop
 * object placed under buildings. Money starts at 9000, so each money assertion is that start less
 * costs plus sale returns.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void BuyingOnALotBuildsTheShopThere()
	{
		Play.Open(Play.Level01);
		string screen = Play.Do("tap btn_places");
		Assert.Contains("btn_evkur8 Shop 9 colour", screen);
		Assert.Contains("btn_evkur0 Shop 1\n", screen);
		screen = Play.Do("tap btn_evkur0");
		// Type 0 costs 1000, charges 40 and takes four customers, so the purchase leaves 8000.
		Assert.Contains("pinf_txt_cost 1000 $\npinf_txt_fee 40 $\npinf_txt_customer 4", screen);
		Assert.Contains("lot_1", Play.Do("tap pconf_btn_ok"));
		screen = Play.Do("tap lot_1");
		Assert.Contains("txt_money 8000", screen);
		// A new shop shows its build progress first, then 0 / 4 two seconds later.
		Assert.Contains("bina_info 1%", screen);
		Assert.DoesNotContain("lot_", screen);
		GameObject shop = GameObject.Find("bina_01_1");
		Assert.Equal("buildings", shop.transform.parent.gameObject.name);
		Assert.Equal(1, shop.GetComponent<BuildingScript>().buildPos);
		Assert.Equal(new Vector3(3, 0.5f, 0), shop.transform.position);
		Assert.Contains("bina_info 0 / 4", Play.Do("wait 2"));
	}

	[Fact]
	public void BuyingWithoutTheMoneyShowsTheErrorAndNoSaleIcon()
	{
		Play.Open(Play.Level01);
		string screen = Play.Do("tap btn_places", "tap btn_evkur8", "tap pconf_btn_ok");
		Assert.Contains("txt_error You don't have enough money to buy this building.", screen);
		Assert.DoesNotContain("lot_", screen);
		Assert.Equal(9000, Play.Money());
	}

	[Fact]
	public void AShopIsUpgradedOnItsLotThenSoldAndTheLotBoughtAgain()
	{
		Play.Open(Play.Level01);
		Play.Buy(0, 1);
		string screen = Play.Do("tap bina_01_1");
		Assert.Contains("pupdate_txt_cost 1500 $\npupdate_txt_fee 60 $\npupdate_txt_customer 8\npupdate_btn_ok Upgrade\npupdate_btn_sell Sell (500 $)", screen);
		Play.Do("tap pupdate_btn_ok", "wait 2", "tap bina_01_2", "tap pupdate_btn_ok", "wait 2");
		// The last number in the name follows the upgrade level, while buildPos keeps lot 1.
		GameObject shop = GameObject.Find("bina_01_3");
		Assert.Equal(new Vector3(3, 0.5f, 0), shop.transform.position);
		Assert.Equal(1, shop.GetComponent<BuildingScript>().buildPos);
		// 4000 = 9000 - 1000 - 1500 - 2500, so the second upgrade costs 2500.
		Assert.Equal(4000, Play.Money());
		screen = Play.Do("tap bina_01_3");
		// A sale returns half of all that was spent on the shop: 500 of 1000 earlier, and 2500 of
		// 5000 here.
		Assert.Contains("psell_btn_sell Sell (2500 $)", screen);
		Assert.DoesNotContain("pupdate_btn_ok", screen);
		screen = Play.Do("tap psell_btn_sell");
		Assert.DoesNotContain("bina_01_3", screen);
		Assert.Equal(6500, Play.Money());
		Assert.Contains("salesign", Play.Do("tap btn_places", "tap btn_evkur0", "tap pconf_btn_ok"));
		Play.Do("tap salesign");
		Assert.Equal(1, GameObject.Find("bina_01_1").GetComponent<BuildingScript>().buildPos);
	}
}
