/*
 * Starts karma powers on the current table. GetInstantKarma pays with a potion (InstantKarmaCount)
 * or a free try, then fills the karma meter, records the type for the current table and starts it
 * through StartTablePower. UseTableKarma starts the recorded type without paying. isPowerUnlocked,
 * CanTryFree and isPowerUpActive decide whether a request goes ahead.
 */
using UnityEngine;
using Debug = DebugUtility.Debug;

public static partial class cInstantKarma {
	// Show Instant Karma Panel
	public static void ShowInstantKarmaDialog(){

		cAnalyticsInterface.PlayAreaKarmaTry();

		cHudDialogs.ShowInstantKarmaDialog();

	}

	// on using karma
	public static void GetInstantKarma(int karmaType){

		#region if not unlocked show unlock dialogue
		// A locked power still goes ahead while CanTryFree allows it; otherwise the locked dialog
		// ends the request.
		if(!isPowerUnlocked(karmaType)){
			if(!CanTryFree(karmaType)){
				cHudDialogs.ShowKarmaPowerLockedDialog();
				return;
			}
		}
		#endregion

		// A potion pays for any type, while a free try only pays for a power that is still locked.
		if(cMasterPrefs.Instance.InstantKarmaCount > 0 || (cMasterPrefs.Instance.InstantKarmaFreeTries > 0 && !isPowerUnlocked(karmaType))){
			cMasterPrefs.Instance.InstantKarmaUsedCount = cMasterPrefs.Instance.InstantKarmaUsedCount  + 1;

			#region hide pigme and Fence
			// Every type except GumBalls and LauchFever removes the pigmies first.
			if(karmaType != (int)cInstantKarma.InsantKarmaType.GumBalls && karmaType != (int)cInstantKarma.InsantKarmaType.LauchFever){
				Debug.Log("decativeting");
				cTable.DeactivePigme();
			}
			#endregion


			if(!isPowerUpActive(karmaType)){

				// ~~<3 if free power ups are present use them first >3~~
				if(cMasterPrefs.Instance.InstantKarmaFreeTries > 0 && !isPowerUnlocked(karmaType) ){
					cMasterPrefs.Instance.InstantKarmaFreeTries --;
					UseFreeTry(karmaType);
				}else{
					cMasterPrefs.Instance.InstantKarmaCount --;
				}

				cHudDialogs.CloseInstantKarmaDialog();

				cHud.ResetKarma ();
				cData.AddKarma (gEconomy.generalSettings.maxKarma);
			
				cTableCurrentKarmas.SetKarmaTypeForCurrentTable (karmaType);
	
				cHud.UpdateKarmaFill (true);
				cHud.OnOpen ();
			
				string analyticsName = StartTablePower(cTableCurrentKarmas.GetKarmaTypeForCurrentTable());
			
				cHud.ResetKarma ();


				cAnalyticsInterface.PlayAreaKarmaSelected(analyticsName);
 
				cLeaderboards.ValidateInstantKarmaAchievement();
				
			}
			
		}else{
			cHudDialogs.showNeedPotionDialog();
		}
		
	}

	// on tapping the lit karma meter: the power that it shows runs and the meter empties; no
	// potion or free try is spent, and a power of that type that already runs is left alone
	public static void UseTableKarma(){
		int karmaType = cTableCurrentKarmas.GetKarmaTypeForCurrentTable();
		if(isPowerUpActive(karmaType))
			return;
		cAnalyticsInterface.PlayAreaKarmaSelected(StartTablePower(karmaType));
		cHud.ResetKarma ();
	}

	// Starts the table power of this type and returns its analytics name.
	private static string StartTablePower(int karmaType){
		// For Shield, MegaDozer, Quake, Tornado and any unmatched type, only the name is chosen
		// and no cTable call is made. Unmatched types keep "Coin Cannon".
		string analyticsName = "Coin Cannon";
		if(karmaType == KarmaType.Shield)
			analyticsName = "Coin Shield";
		else if(karmaType == KarmaType.MegaDozer)
			analyticsName = "Mega Doze";
		else if(karmaType == KarmaType.Quake)
			analyticsName = "Coin Quake";
		else if(karmaType == KarmaType.Tornado)
			analyticsName = "Tornado";
		else if(karmaType == KarmaType.GumBalls){
			Debug.Log(KarmaType.GumBalls);
			analyticsName = "Pigmy Ambush";
			cTable.DoPigme(); // <3~~<3~~<3~~<3~~<3~~<3~~<3~~<3~~ DO PIGMEES ~~>3~~>3~~>3~~>3~~>3~~>3~~>3
		}
		else if(karmaType == KarmaType.CandyWalls){
			analyticsName = "Jungle Fence";
			cTable.DoFence();
		}
		else if(karmaType == KarmaType.MonkeyMegaDozer){
			analyticsName = "Monkey Mega Dozer";
			cTable.ActivateAngryMonkeyMegaDozer();
		}else if(karmaType == KarmaType.CoinQuake){
			analyticsName = "Monkey Drum";
			cTable.DoCoinQuakeEgypt();
		}
		else if(karmaType == KarmaType.Cocaine){
			analyticsName = "Spirit Call";
			cTable.DoSpirt();
		}
		return analyticsName;
	}

	/// <summary>
	/// True only for GumBalls, CandyWalls, MonkeyMegaDozer and Cocaine while that type's free-try
	/// flag is still unset; every other type gets false.
	/// </summary>
	private static bool CanTryFree(int karmaType){
		if(karmaType == (int)cInstantKarma.InsantKarmaType.GumBalls)
			return !cMasterPrefs.Instance.InstantKarmaFreeTryGumBall;
		else if(karmaType == (int)cInstantKarma.InsantKarmaType.CandyWalls)
			return !cMasterPrefs.Instance.InstantKarmaFreeTryCandyWalls;
		else if(karmaType == (int)cInstantKarma.InsantKarmaType.MonkeyMegaDozer)
			return !cMasterPrefs.Instance.InstantKarmaFreeTryMegaDozer;
		else if(karmaType == (int)cInstantKarma.InsantKarmaType.Cocaine)
			return !cMasterPrefs.Instance.InstantKarmaFreeTryCocaWind;

		return false;
	}

	//Functions that return if the power is unlocked
	private static bool isPowerUnlocked(int karmaType){
		// CoinQuake and any type not listed count as unlocked. The other four each need their
		// quest card revealed.
		if(karmaType == (int)cInstantKarma.InsantKarmaType.CoinQuake){
			return true;
		} else if(karmaType == (int)cInstantKarma.InsantKarmaType.GumBalls){
			return cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card11);
		} else if(karmaType == (int)cInstantKarma.InsantKarmaType.MonkeyMegaDozer){
			return cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card21);
		} else if(karmaType == (int)cInstantKarma.InsantKarmaType.CandyWalls){
			return cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card31);
		} else if(karmaType == (int)cInstantKarma.InsantKarmaType.Cocaine){
			return cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card71);
		}

		return true;
	}

	/// <summary>
	/// Some types are blocked by more than their own power. CandyWalls is blocked by a running
	/// portal, MonkeyMegaDozer by a running fence once Card51 is revealed, and CoinQuake while any
	/// umbrella remains. Unlisted types are never active.
	/// </summary>
	public static bool isPowerUpActive(int karmaType){
		if(karmaType == (int)cInstantKarma.InsantKarmaType.Shield)
			return cTable.isShieldActive();
		else if(karmaType == (int)cInstantKarma.InsantKarmaType.MegaDozer)
			return cTable.isMegaDozerActive();
		else if(karmaType == (int)cInstantKarma.InsantKarmaType.Tornado)
			return cTable.isTornadoActive();
		else if(karmaType == (int)cInstantKarma.InsantKarmaType.Cannon)
			return cTable.isCannonActive();
		else if(karmaType == (int)cInstantKarma.InsantKarmaType.GumBalls)
			return cTable.isPigmyAmbushActive();
		else if(karmaType == (int)cInstantKarma.InsantKarmaType.CandyWalls)
			return cTable.isJungleFenceActive() || cTable.isPortalActive();
		else if(karmaType == (int)cInstantKarma.InsantKarmaType.MonkeyMegaDozer){
			if(cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card51)){
				return cTable.isMonkeyMegaDozerActive() || cTable.isJungleFenceActive();
			} else {
				return cTable.isMonkeyMegaDozerActive();
			}
		} else if(karmaType == (int)cInstantKarma.InsantKarmaType.CoinQuake){
			return cTable.isCoinQuakeEgyptOn() || PigmeUmbrella.umbrellaRemaining > 0;
		}else if(karmaType == (int)cInstantKarma.InsantKarmaType.Cocaine){
			return cTable.isSpiritCallActive();
		}
		return false;
	}

}
