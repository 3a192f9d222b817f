using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Debug = DebugUtility.Debug;

/// <summary>
/// Shows upgrade and offer banners one at a time; calls made while one is on screen wait in a
/// first-in, first-out queue.
/// </summary>
public static class cLabNotification {
	/// <summary>
	/// Upgrade banners use upgradeId, level, upgradeStarted, type and instant; offer banners use
	/// only the offer fields.
	/// </summary>
	public struct  NotificationQ
	{
		public int upgradeId;
		public int level;
		public bool upgradeStarted;	
		public UpgradeType type;
		public bool instant;

		public int offerCount;
		public int offerType;

		public bool isOfferNotification;
	}

	/// <summary>
	/// The numbering here is not the offerType used in banners: showOfferNotification passes 1 for
	/// coins, 2 for bucks, 3 for tokens, 4 for spin tokens and 5 for getBucks.
	/// </summary>
	public enum OfferType{   //make sure the order is same on server side
		coins,
		bucks,
		tokens,
		spintokens,
		getBucks,
	}


	public static GameObject uiLabNotification;

	public static pLabNotifications refs;							// for only notification grid
	public static pUICommonReferences commonRefs;					// to setup timer for tween notification one
	/// <summary>
	/// The offer tween is swapped into refs.tween for one banner, and this field keeps the upgrade
	/// tween so it can be put back afterwards.
	/// </summary>
	private static TweenPosition savedUpgradeTween;							// to save tween one for a while we are using the same tween for both the notifications and after finishing the offer notification i asssign it back
	public static AppstateHelper permanentRefs;

	public static bool notificationBusy = false;
	public static List<NotificationQ> queue = new List<NotificationQ>();

	/// <summary>
	/// Indexed by upgradeId minus one, so upgrade ids start at 1 and the arrays must follow the
	/// same order as the ids; specialNames follows the Special cells (ids 1, 2, 4 and 5).
	/// </summary>
	public static string[] coinNames = {				// keys to notification names in NGUI
		"KEY_NOTIFICATION_BONUS",
		"KEY_NOTIFICATION_XP",
		"KEY_NOTIFICATION_MAGNET",
		"KEY_NOTIFICATION_KARMA",
		"KEY_NOTIFICATION_BLITS",
		"KEY_NOTIFICATION_COMMET",
		"KEY_NOTIFICATION_PORTAL",
		"KEY_NOTIFICATION_PRIZE",
		"KEY_NOTIFICATION_BUCK",
		"KEY_NOTIFICATION_JOKER"
	};

	public static string[] karmaNames = {
		"KEY_NOTIFICATION_SHIELD",
		"KEY_NOTIFICATION_QUAKE",
		"KEY_NOTIFICATION_DOZER",
		"KEY_NOTIFICATION_CANNON",
		"KEY_NOTIFICATION_TORNADO",
		"KEY_NOTIFICATION_HAMMER",
		"KEY_NOTIFICATION_GUMS",
		"KEY_NOTIFICATION_MEGA",
		"KEY_NOTIFICATION_LOLLYWALL",
		"KEY_NOTIFICATION_WIND"
	};

	public static string[] specialNames = {
		"KEY_NOTIFICATION_REGEN",
		"KEY_NOTIFICATION_MAX",
		"KEY_NOTIFICATION_PRIZE_LUCK",
		"KEY_NOTIFICATION_CHIP_LUCK"
	};

	public static int kOfferTypeCoins = 1;
	public static int kOfferTypeBucks = 2;
	public static int kOfferTypeTokens = 3;

	/// <summary>
	/// Needs the object named permanentUI in the scene; call this before any banner is shown.
	/// </summary>
	public static void Initialize (){
		permanentRefs = GameObject.Find("permanentUI").GetComponent<AppstateHelper>();
		uiLabNotification = permanentRefs.uiLabNotification;
		refs = uiLabNotification.GetComponent<pLabNotifications>();
	}

	public static void ShowNotification (
			UpgradeType type, 
			int upgradeId, int level, bool upgradeStarted, bool instant = false, // for upgrade notification
			bool isOfferNotification = false, int count = 1, int offertType = 1     // additional param for offer notification
		)
	{
		NotificationQ item = new NotificationQ ();

		if (isOfferNotification) {                      // for offer notification
			Debug.Log("show offer notification called.........."+isOfferNotification);
			item.isOfferNotification = true;
			item.offerType = offertType;
			item.offerCount = count;
		} else {                                         // for upgrade notification
			item.upgradeId 	= upgradeId;
			item.level 		= level;
			item.upgradeStarted = upgradeStarted;
			item.type = type;
			item.instant = instant;
		}

		// While a banner is showing, new items are queued; otherwise the coroutine runs on the
		// permanent UI object.
		if (notificationBusy) {
			queue.Add (item);
		} else {
			permanentRefs.StartCoroutine (StartNotification (item));
		}
	}

	/** **************  called when when needed to notitify
	 * 
	 * coins -> coins 
	 * bucks -> bucks
	 * tokens -> tokens count updates in shop + offer notificatio
	 */

	public static void showOfferNotification(int count,OfferType type){	// OfferType is the key
		Debug.Log("Updating labels after notification. Count=" + count + " type=" + type);
		if(type == OfferType.coins){
			Debug.Log("Type coins");

			float bonusRoll = Random.Range(0f,1f);
			Debug.Log(bonusRoll);
			// A coins offer has about a one-in-ten chance of also giving 2 bucks or 1 spin token,
			// each with even odds.
			if(bonusRoll <= 0.1f){
				int whichItemToSpawn = Random.Range(0,2);
				// spawn bucks or spinToken
				if(whichItemToSpawn == 0){
					cData.AddDollars(2);
					cCoinLab.RefreshBucks();
					ShowNotification(UpgradeType.Chip,0,0,false,false,true,count,kOfferTypeBucks);
					NGUITools.SetActive(refs.bonusBucksDialogue,true);
				}
				if(whichItemToSpawn == 1){
					cData.AddSpinTokens(1);
					cWheel.RefreshTokenDisplay();
					ShowNotification(UpgradeType.Chip,0,0,false,false,true,count,kOfferTypeTokens);
					NGUITools.SetActive(refs.bonusSpinTokenDialogue,true);
				}
			} else {
				ShowNotification(UpgradeType.Chip,0,0,false,false,true,count,kOfferTypeCoins);
			}



			// Coins are added in every case, bonus or not, and then only the label on the active
			// screen is refreshed.
			cData.AddCoins(count);
			if(cUI.activeId == cUI.UI.mainMenu){
				cHud.SetCoinText ( cMasterPrefs.Instance.Coins.ToString() );		
			}
			else if(cUI.activeId == cUI.UI.shop){
				cShop.RefreshLabels();												
			}
		}
		// The bucks and tokens branches show the banner without adding anything here, unlike the
		// coins, spintokens and getBucks branches.
		if(type == OfferType.bucks){
			Debug.Log("Type bucks");
			ShowNotification (UpgradeType.Chip, 0, 0, false, false, true,count,kOfferTypeBucks);
			
			if(cUI.activeId == cUI.UI.shop){
				cShop.RefreshLabels();												// update label in shop
			}else if(cUI.activeId == cUI.UI.coinLab){                               // what if user bought a bank from the shop,therefore check both shop as well as coin Lab
				cCoinLab.RefreshBucks();											// update label in coin lab
			}
		}
		if(type == OfferType.tokens){
			ShowNotification (UpgradeType.Chip, 0, 0, false, false, true,count,kOfferTypeTokens);

			Debug.Log("Type tokens");
			if(cUI.activeId == cUI.UI.shop){
				cShop.RefreshLabels();//needed to sync token count with shop label
			}else if(cUI.activeId == cUI.UI.grandWheel){
				cWheel.RefreshTokenDisplay();
			}
		}

		if(type == OfferType.spintokens){
			cData.AddSpinTokens(count);
			ShowNotification (UpgradeType.Chip, 0, 0, false, false, true, count, 4);
		}

		if(type == OfferType.getBucks){
			cData.AddDollars(count);
			ShowNotification (UpgradeType.Chip, 0, 0, false, false, true, count, 5);
		}
	}

	private static IEnumerator StartNotification (NotificationQ item)
	{
		NGUITools.SetActive (uiLabNotification, true);
		notificationBusy = true;
		Debug.Log("start notification type :"+item.offerType);

		// if item is an offer notification
		if (item.isOfferNotification) {																	// for offer notification
			NGUITools.SetActive(refs.tweenOfferNotification.gameObject,true);							// make sure correct tween is active
			NGUITools.SetActive( refs.offer_slide,true );												// make sure the popup is active too

			cAudio.PlaySound(cAudio.Sound.upgradeStarted);												// reusing same sound as the one on started, no need for complete
			
			NGUITools.SetActive(refs.tween.gameObject,false);
			savedUpgradeTween = refs.tween;
			refs.tween = refs.tweenOfferNotification;


			// The coins panel is turned on by default, and the count is set on it first. Types 4
			// and 5 hide it again and show their own panel.
			NGUITools.SetActiveSelf(refs.coinsOffer, false);
			NGUITools.SetActiveSelf(refs.bucksbonus,false);
			NGUITools.SetActiveSelf(refs.spinTokenBonus,false);
			
			refs.coinsCount.text 		= item.offerCount.ToString ();
			NGUITools.SetActiveSelf(refs.SpinTokenOffer, false);
			NGUITools.SetActiveSelf(refs.bucksOffer, false);
			NGUITools.SetActiveSelf(refs.coinsOffer, true);


			if(item.offerType == kOfferTypeBucks){									// bucks offer
				refs.bucksCount.text 		= item.offerCount.ToString ();
				NGUITools.SetActiveSelf(refs.bucksbonus,true);
			}else if(item.offerType == kOfferTypeTokens){							// spin token offer
				NGUITools.SetActiveSelf(refs.spinTokenBonus,true);
				refs.tokenCount.text		= item.offerCount.ToString ();				// in case of spinToken we again set count in string
			}
			else if(item.offerType == kOfferTypeCoins){
				// do nothing
			}else if(item.offerType == 4){
				NGUITools.SetActiveSelf(refs.coinsOffer,false);
				refs.tokenCount.text		= item.offerCount.ToString ();				// in case of spinToken we again set count in string
				NGUITools.SetActiveSelf(refs.SpinTokenOffer,true);
			}else if(item.offerType == 5){
				NGUITools.SetActiveSelf(refs.coinsOffer,false);
				refs.bucksCount.text 		= item.offerCount.ToString ();
				NGUITools.SetActiveSelf(refs.bucksOffer,true);
			}
			else{
				Debug.Log("Invalid offer type");
			}
		}else{
		// if item is a upgrade notification
			savedUpgradeTween = refs.tween;
			NGUITools.SetActive( refs.tweenOfferNotification.gameObject, false );	// making sure the correct tween is active
			NGUITools.SetActive( refs.tween.gameObject, true );
					
			if ( item.upgradeStarted )
			{
				NGUITools.SetActive( refs.bgStarted, true );
				NGUITools.SetActive( refs.bgCompleted, false );				
				
				cAudio.PlaySound ( cAudio.Sound.upgradeStarted );
			}
			else
			{
				NGUITools.SetActive( refs.bgStarted, false );
				NGUITools.SetActive( refs.bgCompleted, true );			
				
				cAudio.PlaySound ( cAudio.Sound.upgradeComplete );
			}

			refs.level.text = item.level.ToString();
			
			for ( int i = 0; i < refs.iconCoins.Length; i++)
				NGUITools.SetActive (refs.iconCoins[i], false );
	
			for (int i = 0; i < refs.iconKarma.Length; i ++ )
				NGUITools.SetActive (refs.iconKarma[i], false );
					
			for ( int i = 0; i < refs.iconSpeical.Length; i++)
				NGUITools.SetActive ( refs.iconSpeical[i], false );
			
			if ( item.type == UpgradeType.Chip )
			{
				refs.title.GetComponent<UILocalize>().key = coinNames [ item.upgradeId - 1];
				refs.title.text = Localization.Get(coinNames [ item.upgradeId - 1]);
				NGUITools.SetActive(refs.iconCoins[item.upgradeId -1], true );	
}
			
			else if ( item.type == UpgradeType.Karma )
			{
				refs.title.GetComponent<UILocalize>().key = karmaNames [ item.upgradeId - 1];
				refs.title.text = Localization.Get(karmaNames [ item.upgradeId - 1]);
				
				NGUITools.SetActive(refs.iconKarma[item.upgradeId -1], true );
				SetKarma(item.upgradeId, refs.iconKarma[item.upgradeId -1].GetComponent<UISprite>(),refs.title);

			}
			else
			{
				// Special has no id 3: ids 1 and 2 are entries 0 and 1, ids 4 and 5 entries 2 and 3.
				int specialIndex = (item.upgradeId >= 4) ? item.upgradeId - 2 : item.upgradeId - 1;
				refs.title.GetComponent<UILocalize>().key = specialNames [ specialIndex ];
				refs.title.text = Localization.Get(specialNames [ specialIndex ]);
				
				NGUITools.SetActive(refs.iconSpeical[specialIndex], true );			
			}
		}



		// Slides the banner up from -570 to -403, holds it for 4 seconds, then slides it back over
		// 1 second.
		refs.tween.from.y 	= -570f;
		refs.tween.to.y 	= -403f;
		refs.tween.enabled 	= true;
		refs.tween.ResetToBeginning();		
		
		yield return new WaitForSeconds ( 4 );
		
		refs.tween.from.y 	= -403f;
		refs.tween.to.y 	= -570f;
		refs.tween.enabled	= true;
		refs.tween.ResetToBeginning();		
		
		yield return new WaitForSeconds ( 1 );
		
		// The busy flag is cleared before the next item starts; that coroutine sets the flag again
		// on its first line.
		refs.tween = savedUpgradeTween;
		NGUITools.SetActive(uiLabNotification, false);
		notificationBusy = false;
		
		if ( queue.Count > 0 )
		{
			NotificationQ nextItem = queue [0];
			NGUITools.SetActive (uiLabNotification, true);										// if more are in queue show next notification
			refs.StartCoroutine ( StartNotification ( nextItem ) );
			queue.RemoveAt(0);
		}
			
		cHud.UpdateQuestBtnCounter ();															// updating quest button counter btn
		
	}

	/// <summary>
	/// Upgrade ids 7, 8 and 9 get a super icon and label once their quest card is revealed; the
	/// title set just before is replaced.
	/// </summary>
	private static void SetKarma(int upgradeId, UISprite karmaSprite, UILabel karmaLabel){
		//yellow lollypot line
		if(upgradeId == 7 && cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card41)){
			karmaSprite.spriteName = "img_icon_karma_11";
			karmaLabel.text = "SUPER\nBALLS";
		}
		//red lollypot line
		if(upgradeId == 8 && cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card51)){
			karmaSprite.spriteName = "img_icon_karma_12";
			karmaLabel.text = "SUPER\nDOZER";
		}
		//blue lollypot line
		if(upgradeId == 9 && cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card61)){
			karmaSprite.spriteName = "img_icon_karma_13";
			karmaLabel.text = "SUPER\nWALLS";
		}
	}
}
