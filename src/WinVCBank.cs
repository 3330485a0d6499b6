using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
#if UNITY_ANDROID
using com.daltarix.madagascar.inapps;
#endif

public class WinVCBank : BaseWindow {
	public enum BankType {
		bananas,
		gems
	}
	
	public static WinVCBank runtime;
	public static BankType bankType;
	
	private List<int> curValues;

	public UISprite cur_price_label;
	public List<UISprite> lines_old_price = new List<UISprite>();
	public List<UISprite> sprite_currencyIcons = new List<UISprite>();
	public List<UILabel> lbl_offers = new List<UILabel>();
	public List<UILabel> lbl_old_offers = new List<UILabel>();
	
	private void Awake(){
		runtime = this;
	}
		
	protected override void Start(){
		base.Start();
		setUpScale();
		
		// set menu gems\bananas and set right background
		if (bankType == BankType.bananas){
			sprite_currencyIcons[0].spriteName = "buy_pos1";
			sprite_currencyIcons[1].spriteName = "buy_pos2";
			sprite_currencyIcons[2].spriteName = "buy_pos3-4";
			sprite_currencyIcons[3].spriteName = "buy_pos3-4";
			foreach (UILabel lbl_offer in lbl_offers){
				lbl_offer.transform.localScale -= new Vector3(6f, 6f, 0f);
			}
			foreach (UISprite spr_currencyIcon in sprite_currencyIcons){
				spr_currencyIcon.transform.localPosition += new Vector3(-5f, 15f, 0f);
			}
			curValues = new List<int>(purchasesInfo.bananasValues);
			for (int i = 0; i < lbl_old_offers.Count; i++){
				lbl_old_offers[i].text = (curValues[0] * (purchasesInfo.bananasPrices[i + 1] + 0.01f)).ToString();
			}
			cur_price_label.spriteName = "19-99";
		}
		else if (bankType == BankType.gems){
			sprite_currencyIcons[0].spriteName = "buy_ppos1";
			sprite_currencyIcons[1].spriteName = "buy_ppos2";
			sprite_currencyIcons[2].spriteName = "buy_ppos-3";
			sprite_currencyIcons[3].spriteName = "buy_ppos-4";
			foreach (UISprite line_old_price in lines_old_price){
				line_old_price.transform.localScale -= new Vector3(35f, 5f, 0f);
			}
			curValues = new List<int>(purchasesInfo.gemsValues);
			for (int i = 0; i < lbl_old_offers.Count; i++){
				lbl_old_offers[i].text = (curValues[0] * (purchasesInfo.gemsPrices[i + 1] + 0.01f)).ToString();
			}
			cur_price_label.spriteName = "9-99";
		}

		foreach (UISprite spr_currencyIcon in sprite_currencyIcons){
			spr_currencyIcon.MakePixelPerfect();
		}
		
		for (int i = 0; i < lbl_offers.Count; i++){
			lbl_offers[i].text = curValues[i].ToString();
		}
		
	}

	private void buyButton_1(){
		addCurrency(0);
	}
	
	private void buyButton_5(){
		addCurrency(1);
	}
	
	private void buyButton_10(){
		addCurrency(2);
	}
	
	private void buyButton_20(){
		addCurrency(3);
	}

	private void addCurrency(int offerIndex){
		if (bankType == BankType.bananas){
			if (offerIndex >= 0 && offerIndex <= 3){
				#if UNITY_ANDROID
				OpenIABHandler.buyBanan(offerIndex);
				#endif
			}
			else {
				Debug.LogError("incorrect bank index");
			}
		}
		else if (bankType == BankType.gems){
			if (offerIndex >= 0 && offerIndex <= 3){
				#if UNITY_ANDROID
				OpenIABHandler.buyJewel(offerIndex);
				#endif
			}
			else {
				Debug.LogError("incorrect bank index");
			}
		}
	}

	public void ClosePopUp(){
		btnCloseClick(null);
	}

	private void btnCloseClick(BaseButton btn){
		MenuController.runtime.openedWindows.Pop();
		Destroy(gameObject);
	}

	private void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)){
			if (MenuController.runtime.openedWindows.Peek() == transform){
				btnCloseClick(null);
			}
		}
	}
	
	private void OnDestroy () {
		runtime = null;
	}

}
