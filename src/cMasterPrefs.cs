/*
 * Keeps the player's saved game state in one MonoBehaviour singleton whose properties each pair a
 * private cache field with a prefs key. On the first read the cache still holds its
 * not-initialized sentinel, so the getter loads the key from PlayPrefs with a not-saved default.
 * If the key is missing, it seeds a value from gPlayer data, cMasterPrefsConverter or a constant,
 * and most getters write that seed straight back. Setters update the cache and persist at once.
 * SetStateFromServerJson pushes a parsed server dictionary through those setters, and
 * GetStateJsonForServer reads every getter back into one JSON object. Awake must set Instance
 * before any code goes through it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Random=UnityEngine.Random;
using Newtonsoft.Json;
using fastJSON;
using System.Linq;

/// <summary>
/// Two sentinel families run through the class. A cache field holds a NOT_INITIALIZED value until
/// its getter has loaded it. A PlayPrefs read returns a NOT_SAVED value when its key is absent. A
/// getter does real work only in the first case and seeds a default only in the second.
/// </summary>
public class cMasterPrefs : MonoBehaviour {

    #region PRIVATE_CONSTANTS
    //Internally handled integers and strings.
    private const int FLOAT_NOT_INITIALIZED = -1;
    /// <summary>
    /// The -1 NOT_INITIALIZED values mark an unread cache. The -2 NOT_SAVED values are passed as
    /// the default to PlayPrefs reads, so a -2 result means the key is missing. Keeping the two
    /// apart lets a getter tell an empty cache from an absent key. An int or float key that really
    /// stores -1 leaves its cache looking unread, so each get of it reads PlayPrefs again.
    /// </summary>
    private const int FLOAT_NOT_SAVED = -2;
    private const int INT_NOT_INITIALIZED = -1;
    private const int INT_NOT_SAVED = -2;
    /// <summary>
    /// Zero. It is the lowest quest card state IsValidCardUpdation accepts, and it is the value
    /// GetMPlayerPrimitiveSavedValue seeds for the diamonds key when nothing is saved.
    /// </summary>
    private const int INT_NON_TOTURIAL_SHOWN=0;
    /// <summary>
    /// String and bool-as-string caches start at STRING_NOT_INITIALIZED. STRING_NOT_SAVED is the
    /// default handed to PlayPrefs.GetString, so getting it back means the key is absent. A stored
    /// value whose text equals either constant would be taken for that sentinel.
    /// </summary>
    private const string STRING_NOT_INITIALIZED = "STRING_NOT_INITIALIZED";
    private const string STRING_NOT_SAVED = "STRING_NOT_SAVED";
    #endregion

    #region STRING_CONSTANTS
    /// <summary>
    /// Default passed when NotificationInfo reads its key. Getting this text back means no
    /// notification data is saved, and the getter then creates and saves a fresh mNotificationInfo.
    /// </summary>
    private const string kStringNotFound= "kStringNotFound";
    /// <summary>
    /// Every bool property is stored as one of these two texts through GetBoolString. Getters
    /// compare only against kStringTrue, so any other stored text reads as false.
    /// </summary>
    private const string kStringTrue = "true";
    private const string kStringFalse = "false";
    /// <summary>
    /// Not a prefs key but a value. SetReviewDialogAccepted stores it in AppReviewed, and
    /// IsReviewDialogAccepted compares AppReviewed against it.
    /// </summary>
    private const string kAppReviewed = "kAppReviewed"; //If user reviewed App().
    /// <summary>
    /// Default that OldUserDeviceToken returns when no token is saved. The getter does not write it
    /// back, so the key stays absent until the setter runs.
    /// </summary>
    private const string kDeviceTokenDefault = "0";
    #endregion

    /// <summary>
    /// Serves as both the key and the value of the conversion marker. HaveOldPrefsConvertedToMaster
    /// returns true only when the text stored under this key equals the key itself.
    /// </summary>
    private const string kOldPrefsConverted = "kOldPrefsConverted";

    #region MASTER PREFS_KEYS
    /// <summary>
    /// Each MPK_ constant is both the local prefs key and the field name in the server JSON,
    /// because SetStateFromServerJson and GetStateJsonForServer index their dictionaries with the
    /// same constants. Changing a constant's text moves the local value to a new key and renames
    /// the field the server sees, all at once.
    /// </summary>
    private const string MPK_NON_AWARDED_IAPS = "MPK_NON_AWARDED_IAPS";
    private const string MPK_OCEAN_TABLE_ITEMS = "MPK_OCEAN_TABLE_ITEMS";
    private const string MPK_JUNGLE_TABLE_ITEMS = "MPK_JUNGLE_TABLE_ITEMS";
    private const string MPK_OCEAN_TABLE_PRIZES = "MPK_OCEAN_TABLE_PRIZES";
    private const string MPK_JUNGLE_TABLE_PRIZES = "MPK_JUNGLE_TABLE_PRIZES";
    private const string MPK_UPGRADES_CHIPS = "MPK_UPGRADES_CHIPS";
    private const string MPK_UPGRADES_KARMA = "MPK_UPGRADES_KARMA";
    private const string MPK_UPGRADES_SPECIAL = "MPK_UPGRADES_SPECIAL";
    private const string MPK_CURRENT_QUEST_CARD = "MPK_CURRENT_QUEST_CARD";
    private const string MPK_CURRENT_QUEST_CARD_STATE= "MPK_CURRENT_QUEST_CARD_STATE";
    private const string MPK_QUEST_CARD_STATE_CANNON= "MPK_QUEST_CARD_STATE_CANNON";
    private const string MPK_QUEST_CARD_STATE_SHIELD= "MPK_QUEST_CARD_STATE_SHIELD";
    private const string MPK_QUEST_CARD_STATE_DOZER= "MPK_QUEST_CARD_STATE_DOZER";
    private const string MPK_QUEST_CARD_STATE_TORNADO= "MPK_QUEST_CARD_STATE_TORNADO";
    private const string MPK_QUEST_CARD_STATE_PIGMY= "MPK_QUEST_CARD_STATE_PIGMY";
    private const string MPK_QUEST_CARD_STATE_ANGRY_MONKEY= "MPK_QUEST_CARD_STATE_ANGRY_MONKEY";
    private const string MPK_QUEST_CARD_STATE_FENCE= "MPK_QUEST_CARD_STATE_FENCE";
    private const string MPK_QUEST_CARD_STATE_SPIRIT= "MPK_QUEST_CARD_STATE_SPIRIT";
    private const string MPK_ACHIEVEMENTS = "MPK_ACHIEVEMENTS";
    private const string MPK_DOLLARS_COUNT = "MPK_DOLLARS_COUNT";
    private const string MPK_COINS_COUNT = "MPK_COINS_COUNT";
    private const string MPK_DIAMONDS_COUNT = "MPK_DIAMONDS_COUNT";
    private const string MPK_SPIN_TOKEN_COUNT = "MPK_SPIN_TOKEN_COUNT";
    private const string MPK_LEVEL_COUNT = "MPK_LEVEL_COUNT";
    private const string MPK_XP_COUNT = "MPK_XP_COUNT";
    private const string MPK_AFX_SOUND_ON = "MPK_AFX_SOUND_ON";
    private const string MPK_MUSIC_SOUND_ON = "MPK_MUSIC_SOUND_ON";
    private const string MPK_NOTIFICATIONS_ON = "MPK_NOTIFICATIONS_ON";
    private const string MPK_NOTIFICATION_DATA = "MPK_NOTIFICATION_DATA";
    private const string MPK_LOGIN_DIALOG_SHOWN_TIME= "MPK_LOGIN_DIALOG_SHOWN_TIME";
    private const string MPK_LOGIN_DIALOG_CANCELED= "MPK_LOGIN_DIALOG_CANCELED";
    private const string MPK_GOLD_BARS = "MPK_GOLD_BARS";
    private const string MPK_COIN_SCORE = "MPK_COIN_SCORE";
    private const string MPK_INSTANT_KARMA_COUNT = "MPK_INSTANT_KARMA_COUNT";
    private const string MPK_WIN_SLOT_USED_COUNT ="MPK_WIN_SLOT_USED_COUNT";
    private const string MPK_SPIN_WHEEL_USED_COUNT ="MPK_SPIN_WHEEL_USED_COUNT";
    private const string MPK_INSTANT_KARMA_USED_COUNT="MPK_INSTANT_KARMA_USED_COUNT";
    private const string MPK_INSTANT_KARMA_FREE_TRIES= "MPK_INSTANT_KARMA_FREE_TRIES";
    private const string MPK_OPENING_QUEST_FIRST_TIME = "MPK_OPENING_QUEST_FIRST_TIME";
    private const string MPK_TABLE_ID = "MPK_TABLE_ID";
    private const string MPK_PRIZE_DROPPER_COINS = "MPK_PRIZE_DROPPER_COINS";
    private const string MPK_TOTAL_PRIZES_OCEAN_TABLE = "MPK_TOTAL_PRIZES_OCEAN_TABLE";
    private const string MPK_USER_FB_ID = "MPK_USER_FB_ID";
    private const string MPK_APP_REVIEWED = "MPK_APP_REVIEWED";
    private const string MPK_PAID_USER_EVENT_SENT = "MPK_PAID_USER_EVENT_SENT";
    private const string MPK_TIME_TO_AWARD_SPIN = "MPK_TIME_TO_AWARD_SPIN";
    private const string MPK_QUEST_DATA_BINARY = "MPK_QUEST_DATA_BINARY";
    private const string MPK_TABLES_SELECTED_KARMA_TYPES = "MPK_TABLES_SELECTED_KARMA_TYPES";
    private const string MPK_TABLES_SELECTED_KARMA_FILLS = "MPK_TABLES_SELECTED_KARMA_FILLS";
    private const string MPK_USER_LIKED_US_FB = "MPK_USER_LIKED_US_FB";
    private const string MPK_OLD_USER_DEVICE_TOKEN = "MPK_OLD_USER_DEVICE_TOKEN";
    private const string MPK_NEXT_PRIZES = "MPK_NEXT_PRIZES";
    private const string MPK_TUTORIAL_INFO = "MPK_TUTORIAL_INFO";
    private const string MPK_OCEAN_HUD_PRIZE_VISIBLE="MPK_OCEAN_HUD_PRIZE_VISIBLE";
    private const string MPK_JUNGLE_HUD_PRIZE_VISIBLE="MPK_JUNGLE_HUD_PRIZE_VISIBLE";
    private const string MPK_LAST_TIME_PLAYED_TIME_STAMP="MPK_LAST_TIME_PLAYED_TIME_STAMP";
    private const string MPK_CONSECTIVE_PLAY_DAYS = "MPK_CONSECTIVE_PLAY_DAYS";
    private const string MPK_VIBRATION_ON = "MPK_VIBRATION_ON";
    private const string MPK_IAP_COINS_COUNT = "MPK_IAP_COINS_COUNT";
    private const string MPK_IAP_COINS_PRICE = "MPK_IAP_COINS_PRICE";
    private const string MPK_IAP_BUCKS_COUNT = "MPK_IAP_BUCKS_COUNT";
    private const string MPK_IAP_BUCKS_PRICE = "MPK_IAP_BUCKS_PRICE";
    private const string MPK_IAP_TOKENS_COUNT = "MPK_IAP_TOKENS_COUNT";
    /// <summary>
    /// Code refers to this key only through the constant, so the text on the right is what both the
    /// prefs store and the server JSON use, whatever the constant's name says.
    /// </summary>
    private const string MPK_IAP_TOKENS_PRICE = "MPK_IAP_TOKENS_PRISE";
    private const string MPK_IAP_POTIONS_COUNT = "MPK_IAP_POTIONS_COUNT";
    private const string MPK_IAP_POTIONS_PRICE = "MPK_IAP_POTIONS_PRICE";
    private const string MPK_IAP_GOLDBARS_COUNT = "MPK_IAP_GOLDBARS_COUNT";
    private const string MPK_IAP_GOLDBARS_PRICE = "MPK_IAP_GOLDBARS_PRICE";
    private const string MPK_ADNETWORK_PRIORITIES_SAVED = "MPK_ADNETWORK_PRIORITIES_SAVED";
    private const string MPK_SHOULD_SHOW_EVENT_BTN = "MPK_SHOULD_SHOW_EVENT_BTN";
    private const string MPK_KARMA_FREE_TRY_GUM_BALLS ="MPK_KARMA_FREE_TRY_GUM_BALLS";
    private const string MPK_KARMA_FREE_TRY_CANDY_WALLS = "MPK_KARMA_FREE_TRY_CANDY_WALLS";
    private const string MPK_KARMA_FREE_TRY_MEGA_DOZER = "MPK_KARMA_FREE_TRY_MEGA_DOZER";
    private const string MPK_KARMA_FREE_TRY_COCA_WIND = "MPK_KARMA_FREE_TRY_COCA_WIND";
    private const string MPK_IS_TUTORIAL_COMPLETED="MPK_IS_TUTORIAL_COMPLETED";
    #endregion

    #region VARIABLES
    /// <summary>
    /// Caches behind the public properties. Reference-typed caches start null, and value caches
    /// start at a sentinel. Each getter goes to PlayPrefs only while its cache still holds that
    /// starting value. ClearMasterPrefsValues puts most of them back to it.
    /// </summary>
    private List<mTableItemState> _oceanTableItems = null;
    private List<mTableItemState> _jungleTableItems = null;
    private Dictionary<int, mPrizeSet> _oceanTablePrizes = null;
    private Dictionary<int, mPrizeSet> _jungleTablePrizes = null;
    private Dictionary<int, mUpgradeState> _chipUpgrades = null;
    private Dictionary<int, mUpgradeState> _karmaUpgrades = null;
    private Dictionary<int, mUpgradeState> _specialUpgrades = null;
    private Dictionary<int, int> _achievements = null;
    /// <summary>
    /// These literal -1 starts equal INT_NOT_INITIALIZED, which is what the getters compare
    /// against. A field here without a getter that checks it keeps -1 until it is assigned.
    /// </summary>
    private int _currentQuestCard = -1;
    private int _currentQuestCardState = -1;
    private int _questCardCannon = -1;
    private int _questCardShield = -1;
    private int _questCardDozer = -1;
    private int _questCardTornado = -1;
    private int _questCardPigmy = -1;
    private int _questCardAngryMonkey = -1;
    private int _questCardFence = -1;
    private int _questCardSpirit = -1;
    private int _dollars = -1;
    private int _coins = -1;
    private int _diamonds = -1;
    private int _spinTokens = -1;
    private int _level = -1;
    private int _xp = -1;
    /// <summary>
    /// Bool properties cache the stored text rather than a bool, so the same string sentinels mark
    /// "not loaded" for them as for plain strings.
    /// </summary>
    private string _afxSoundOn = STRING_NOT_INITIALIZED;
    private string _musicSoundOn = STRING_NOT_INITIALIZED;
    private string _notificationsOn = STRING_NOT_INITIALIZED;
    private mNotificationInfo _notificationInfo = null;
    /// <summary>
    /// FLOAT_NOT_INITIALIZED is an int constant widened to -1f. The getter's exact float comparison
    /// against it is reliable because -1 and -2 are exactly representable.
    /// </summary>
    private float _loginDailogShownTime = FLOAT_NOT_INITIALIZED;
    private int _loginDailogCanceled = INT_NOT_INITIALIZED;
    private int _goldBars = INT_NOT_INITIALIZED;
    private int _coinScore = INT_NOT_INITIALIZED;
    private int _instantKarmaCount = INT_NOT_INITIALIZED;
    private int _instantKarmaUsedCount = INT_NOT_INITIALIZED;
    private int _slotWinUsedCount = INT_NOT_INITIALIZED;
    private int _spinWheelUsedCount = INT_NOT_INITIALIZED;
    private int _instantKarmaFreeTries = INT_NOT_INITIALIZED;
    private string _karmaFreeTryGumBalls = STRING_NOT_INITIALIZED;
    private string _karmaFreeTryMegaDozer = STRING_NOT_INITIALIZED;
    private string _karmaFreeTryCocaWind = STRING_NOT_INITIALIZED;
    private string _karmaFreeTryCandyWalls = STRING_NOT_INITIALIZED;
    private int _tableId = INT_NOT_INITIALIZED;
    private int _prizeDropperCoins = INT_NOT_INITIALIZED;
    private int _totalPrizesOceanTable = INT_NOT_INITIALIZED;
    private string _userFbId = STRING_NOT_INITIALIZED;
    private string _appReviewed = STRING_NOT_INITIALIZED;
    private string _paidUserEventSent = STRING_NOT_INITIALIZED;
    /// <summary>
    /// Null means not loaded. The getters seed two-element arrays from gPlayer.dataExt2 when
    /// nothing is saved.
    /// </summary>
    private int[] _tablesSelectedkarmaTypes = null;
    private int[] _questCardsData = null;
    private float[] _tablesSelectedkarmaFills = null;
    private string _userLikedUsOnFb = STRING_NOT_INITIALIZED;
    private string _oldUserDeviceToken = STRING_NOT_INITIALIZED;
    /// <summary>
    /// Next-prize entries keyed by table id. The private NextPrizes property loads it, and
    /// GetNextPrize and SetNextPrize are the public way in.
    /// </summary>
    private Dictionary<int, mNextPrize> _nextPrizes = null;
    private int _tutorialInfo = INT_NOT_INITIALIZED;
    private string _oceanHudPrizeVisible = STRING_NOT_INITIALIZED;
    private string _jungleHudPrizeVisible = STRING_NOT_INITIALIZED;
    private int _lastTimePlayedTimeStamp = INT_NOT_INITIALIZED;
    private int _consectivePlayDays = INT_NOT_INITIALIZED;
    private string _vibrationOn = STRING_NOT_INITIALIZED;
    private int _iapCoinsCount= INT_NOT_INITIALIZED;
    private int _iapCoinsPrice = INT_NOT_INITIALIZED;
    private int _iapBucksCount = INT_NOT_INITIALIZED;
    private int  _iapBucksPrice= INT_NOT_INITIALIZED;
    private int _iapSpinTokensCount = INT_NOT_INITIALIZED ;
    private int _iapSpinTokensPrice = INT_NOT_INITIALIZED;
    private int _iapPotionsCount = INT_NOT_INITIALIZED;
    private int _iapPotionsPrice = INT_NOT_INITIALIZED;
    private int _iapGoldBarsCount = INT_NOT_INITIALIZED;
    private int _iapGoldBarsPrice =INT_NOT_INITIALIZED;
    private string _shuoldShowEventAwardBtn = STRING_NOT_INITIALIZED;
    private string _openingQuestFirstTime = STRING_NOT_INITIALIZED;
    private string _isTutorialCompleted = STRING_NOT_INITIALIZED;
    /// <summary>
    /// Null until either a saved list is found or the setter assigns one. With no saved key, the
    /// getter keeps returning null.
    /// </summary>
    private IList<int> _adNetworkProritiesSaved=null;
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Assigned in Awake. SetStateFromServerJson, CopyTableItemsToPrefsData, the HUD helpers and
    /// several error paths read through Instance rather than this, so Awake must run before any of
    /// them.
    /// </summary>
    public static cMasterPrefs Instance = null;

    /// <summary>
    /// DontDestroyOnLoad keeps this object, and so every cache, alive across scene loads. Each
    /// Awake overwrites Instance, so a second object carrying this component would take over
    /// Instance with its own empty caches.
    /// </summary>
    private void Awake() {
        DontDestroyOnLoad (gameObject);
        Instance = this;
    }

    /// <summary>
    /// Flushes PlayPrefs first and then calls Unity's PlayerPrefs.Save, which writes Unity's
    /// pending preference changes to disk. Setters only stage their values, so this is the call
    /// that makes them durable.
    /// </summary>
    public void WriteToDisk(){
		PlayPrefs.WriteToDisk();
		PlayerPrefs.Save();
	}
    #endregion

    #region AWARAKE_AND_OLD_PREFS_RELATED_METHODS
    /// <summary>
    /// Reads the marker with STRING_NOT_SAVED as the default. It returns true only when the stored
    /// text equals kOldPrefsConverted, which ConvertOldPrefsToToMaster and RepopulateAllMasterPrefs
    /// write after seeding.
    /// </summary>
    public bool HaveOldPrefsConvertedToMaster() {
		//For aware clients this will be false, so on InItializeAllMasterPrefs we will initialize all the prefs ourselves. Invalid states will be replaced with server state.
		string convertedMarker = PlayPrefs.GetString (kOldPrefsConverted, STRING_NOT_SAVED);
		return convertedMarker == kOldPrefsConverted;
	}

    
    /// <summary>
    /// Seeding runs before the marker is written. If InitializeAllMasterPrefs throws, the marker
    /// stays unset and HaveOldPrefsConvertedToMaster keeps returning false.
    /// </summary>
    public void ConvertOldPrefsToToMaster(){
		InitializeAllMasterPrefs ();
		PlayPrefs.SetString(kOldPrefsConverted, kOldPrefsConverted);
	}
    
    /// <summary>
    /// The steps run in order. First the marker and the stored keys are removed, then the caches
    /// return to their sentinels, then every listed getter runs again so each property reseeds from
    /// its converter, gPlayer data or constant. The marker is written last, so an exception part
    /// way through leaves it unset.
    /// </summary>
    public void RepopulateAllMasterPrefs() {
		//This method is being called on CheckPlayerState if the given state is invalid.
		PlayerPrefs.DeleteKey (kOldPrefsConverted);
		DeleteMasterPrefsFromDisk ();
		ClearMasterPrefsValues ();
		InitializeAllMasterPrefs ();
		PlayPrefs.SetString(kOldPrefsConverted, kOldPrefsConverted);
	}

    /// <summary>
    /// Removes keys one at a time through Unity's PlayerPrefs. Keys not named here are kept as they
    /// are. That includes the current quest card and its state, diamonds, the three used counts,
    /// free tries, the karma free-try flags, consecutive play days, the old device token, the
    /// last-played stamp, the event button flag, the tutorial-completed flag and the ad network
    /// list.
    /// </summary>
    private void DeleteMasterPrefsFromDisk() {
		//To initialize with the fresh data. Otherwise properties will read from the disk if the keys are present.
		//Note:: Instead of DeleteAll() it's better to remove keys for assended properties.
		PlayerPrefs.DeleteKey (MPK_OCEAN_TABLE_ITEMS);
		PlayerPrefs.DeleteKey (MPK_JUNGLE_TABLE_ITEMS);
		PlayerPrefs.DeleteKey (MPK_OCEAN_TABLE_PRIZES);
		PlayerPrefs.DeleteKey (MPK_JUNGLE_TABLE_PRIZES);
		PlayerPrefs.DeleteKey (MPK_UPGRADES_CHIPS);
		PlayerPrefs.DeleteKey (MPK_UPGRADES_KARMA);
		PlayerPrefs.DeleteKey (MPK_UPGRADES_SPECIAL);

		PlayerPrefs.DeleteKey (MPK_QUEST_CARD_STATE_CANNON);
		PlayerPrefs.DeleteKey (MPK_QUEST_CARD_STATE_SHIELD);
		PlayerPrefs.DeleteKey (MPK_QUEST_CARD_STATE_DOZER);
		PlayerPrefs.DeleteKey (MPK_QUEST_CARD_STATE_TORNADO);
		PlayerPrefs.DeleteKey (MPK_QUEST_CARD_STATE_PIGMY);
		PlayerPrefs.DeleteKey (MPK_QUEST_CARD_STATE_ANGRY_MONKEY);
		PlayerPrefs.DeleteKey (MPK_QUEST_CARD_STATE_FENCE);
		PlayerPrefs.DeleteKey (MPK_QUEST_CARD_STATE_SPIRIT);

		PlayerPrefs.DeleteKey (MPK_ACHIEVEMENTS);

		PlayerPrefs.DeleteKey (MPK_DOLLARS_COUNT);
		PlayerPrefs.DeleteKey (MPK_COINS_COUNT);
		PlayerPrefs.DeleteKey (MPK_SPIN_TOKEN_COUNT);
		PlayerPrefs.DeleteKey (MPK_LEVEL_COUNT);
		PlayerPrefs.DeleteKey (MPK_XP_COUNT);
		PlayerPrefs.DeleteKey (MPK_AFX_SOUND_ON);
		PlayerPrefs.DeleteKey (MPK_MUSIC_SOUND_ON);
		PlayerPrefs.DeleteKey (MPK_NOTIFICATIONS_ON);
		PlayerPrefs.DeleteKey (MPK_NOTIFICATION_DATA);

		PlayerPrefs.DeleteKey (MPK_LOGIN_DIALOG_SHOWN_TIME);
		PlayerPrefs.DeleteKey (MPK_LOGIN_DIALOG_CANCELED);
		PlayerPrefs.DeleteKey (MPK_GOLD_BARS);
		PlayerPrefs.DeleteKey (MPK_COIN_SCORE);

		PlayerPrefs.DeleteKey (MPK_INSTANT_KARMA_COUNT);

		PlayerPrefs.DeleteKey (MPK_TABLE_ID);
		PlayerPrefs.DeleteKey (MPK_PRIZE_DROPPER_COINS);
		PlayerPrefs.DeleteKey (MPK_TOTAL_PRIZES_OCEAN_TABLE);
		PlayerPrefs.DeleteKey (MPK_USER_FB_ID);
		PlayerPrefs.DeleteKey (MPK_APP_REVIEWED);
		PlayerPrefs.DeleteKey (MPK_PAID_USER_EVENT_SENT);
		PlayerPrefs.DeleteKey (MPK_TIME_TO_AWARD_SPIN);
		PlayerPrefs.DeleteKey (MPK_TABLES_SELECTED_KARMA_TYPES);
		PlayerPrefs.DeleteKey (MPK_TABLES_SELECTED_KARMA_FILLS);
		PlayerPrefs.DeleteKey (MPK_USER_LIKED_US_FB);

		PlayerPrefs.DeleteKey (MPK_NEXT_PRIZES);
		PlayerPrefs.DeleteKey (MPK_TUTORIAL_INFO);

		PlayerPrefs.DeleteKey (MPK_OCEAN_HUD_PRIZE_VISIBLE);
		PlayerPrefs.DeleteKey (MPK_JUNGLE_HUD_PRIZE_VISIBLE);

		PlayerPrefs.DeleteKey (MPK_VIBRATION_ON);
		PlayerPrefs.DeleteKey (MPK_IAP_COINS_COUNT);
		PlayerPrefs.DeleteKey (MPK_IAP_COINS_PRICE);
		PlayerPrefs.DeleteKey (MPK_IAP_BUCKS_COUNT);
		PlayerPrefs.DeleteKey(MPK_IAP_BUCKS_PRICE);
		PlayerPrefs.DeleteKey (MPK_IAP_GOLDBARS_COUNT);
		PlayerPrefs.DeleteKey (MPK_IAP_GOLDBARS_PRICE);
		PlayerPrefs.DeleteKey (MPK_IAP_TOKENS_COUNT);
		PlayerPrefs.DeleteKey (MPK_IAP_TOKENS_PRICE);
		PlayerPrefs.DeleteKey (MPK_IAP_POTIONS_COUNT);
		PlayerPrefs.DeleteKey(MPK_IAP_POTIONS_PRICE);
	}

    /// <summary>
    /// Returns caches to their starting sentinels so the next get loads again. It leaves
    /// _currentQuestCard, _currentQuestCardState, _diamonds, _openingQuestFirstTime,
    /// _consectivePlayDays, _oldUserDeviceToken, _lastTimePlayedTimeStamp and
    /// _adNetworkProritiesSaved holding their in-memory values.
    /// </summary>
    private void ClearMasterPrefsValues() {
		//This methods clears all the internal state variables so they will be prepoluated with the fresh data.
		_oceanTableItems = null;
		_jungleTableItems = null;
		_oceanTablePrizes = null;
		_jungleTablePrizes = null;
		_chipUpgrades = null;
		_karmaUpgrades = null;
		_specialUpgrades = null;

		_questCardCannon = INT_NOT_INITIALIZED;
		_questCardShield = INT_NOT_INITIALIZED;
		_questCardDozer = INT_NOT_INITIALIZED;
		_questCardTornado = INT_NOT_INITIALIZED;
		_questCardPigmy = INT_NOT_INITIALIZED;
		_questCardAngryMonkey = INT_NOT_INITIALIZED;
		_questCardFence = INT_NOT_INITIALIZED;
		_questCardSpirit = INT_NOT_INITIALIZED;

		_achievements = null;

		_dollars = INT_NOT_INITIALIZED;
		_coins = INT_NOT_INITIALIZED;
		_spinTokens = INT_NOT_INITIALIZED;
		_level = INT_NOT_INITIALIZED;
		_xp = INT_NOT_INITIALIZED;
		_afxSoundOn = STRING_NOT_INITIALIZED;
		_musicSoundOn = STRING_NOT_INITIALIZED;
		_notificationsOn = STRING_NOT_INITIALIZED;
		_notificationInfo = null;

		_loginDailogShownTime = FLOAT_NOT_INITIALIZED;
		_loginDailogCanceled = INT_NOT_INITIALIZED;
		_goldBars = INT_NOT_INITIALIZED;
		_coinScore = INT_NOT_INITIALIZED;
		_instantKarmaCount = INT_NOT_INITIALIZED;
		_instantKarmaUsedCount = INT_NOT_INITIALIZED;
		_slotWinUsedCount = INT_NOT_INITIALIZED;
		_spinWheelUsedCount = INT_NOT_INITIALIZED;
		_instantKarmaFreeTries = INT_NOT_INITIALIZED;
		_karmaFreeTryGumBalls = STRING_NOT_INITIALIZED;
		_karmaFreeTryMegaDozer = STRING_NOT_INITIALIZED;
		_karmaFreeTryCocaWind = STRING_NOT_INITIALIZED;
		_karmaFreeTryCandyWalls = STRING_NOT_INITIALIZED;
		_tableId = INT_NOT_INITIALIZED;
		_prizeDropperCoins = INT_NOT_INITIALIZED;
		_totalPrizesOceanTable = INT_NOT_INITIALIZED;
		_userFbId = STRING_NOT_INITIALIZED;
		_appReviewed = STRING_NOT_INITIALIZED;
		_paidUserEventSent = STRING_NOT_INITIALIZED;
		_tablesSelectedkarmaTypes = null;
		_questCardsData = null;
		_tablesSelectedkarmaFills = null;
		_userLikedUsOnFb = STRING_NOT_INITIALIZED;

		_nextPrizes = null;
		_tutorialInfo = INT_NOT_INITIALIZED;
		_oceanHudPrizeVisible = STRING_NOT_INITIALIZED;
		_jungleHudPrizeVisible = STRING_NOT_INITIALIZED;

		_vibrationOn = STRING_NOT_INITIALIZED;
		_iapCoinsCount = INT_NOT_INITIALIZED;
		_iapCoinsPrice = INT_NOT_INITIALIZED;
		_iapBucksCount = INT_NOT_INITIALIZED;
		_iapBucksPrice = INT_NOT_INITIALIZED;
		_iapSpinTokensCount = INT_NOT_INITIALIZED;
		_iapSpinTokensPrice = INT_NOT_INITIALIZED;
		_iapPotionsCount = INT_NOT_INITIALIZED;
		_iapPotionsPrice = INT_NOT_INITIALIZED;
		_iapGoldBarsCount = INT_NOT_INITIALIZED;
		_iapGoldBarsPrice = INT_NOT_INITIALIZED;
		_shuoldShowEventAwardBtn = STRING_NOT_INITIALIZED;
		_isTutorialCompleted = STRING_NOT_INITIALIZED;
	}

    /// <summary>
    /// Each property is read only for the side effect of its getter. Debug.Log is simply a way to
    /// force the get. A getter that finds no saved key seeds a value and writes it back, so after
    /// this call every listed key exists. Properties not named here, such as Diamonds, VibrationOn,
    /// the used counts and the IAP values, seed later on first use.
    /// </summary>
    private void InitializeAllMasterPrefs() {
		//For Aware clients.
		Debug.Log (OceanTableItems);
		Debug.Log (JungleTableItems);
		GetTablePrizes (0);
		GetTablePrizes (1);
		GetUpgrades (UpgradeType.Chip);
		GetUpgrades (UpgradeType.Karma);
		GetUpgrades (UpgradeType.Special);
		GetAchievements ();
		Debug.Log (Dollars);
		Debug.Log (Coins);
		Debug.Log (SpinTokens);
		Debug.Log (Level);
		Debug.Log (AfxSoundOn);
		Debug.Log (ShouldShowEventRewardBtn);
		Debug.Log (MusicSoundOn);
		Debug.Log (NotificationsOn);

		Debug.Log (NotificationInfo);
		Debug.Log (LoginDailogShownTime);
		Debug.Log (LoginDailogCanceled);
		Debug.Log (GoldBars);
		Debug.Log (CoinScore);
		Debug.Log (InstantKarmaCount);
		Debug.Log (InstantKarmaFreeTries);
		Debug.Log (TableId);
		Debug.Log (PrizeDropperCoins);
		Debug.Log (TotalPrizesOceanTable);
		Debug.Log (UserFbId);
		Debug.Log (AppReviewed);
		Debug.Log (PaidUserEventSent);
		Debug.Log (TablesSelectedkarmaTypes);
		Debug.Log (TablesSelectedkarmaFills);
		Debug.Log (UserLikedUsOnFb);
		Debug.Log (NextPrizes);
		Debug.Log (TutorialInfo);
		Debug.Log (OceanHudPrizeVisible);
		Debug.Log (JungleHudPrizeVisible);
		// The card is read before its state. The state getter would read CurrentQuestCard itself
		// when seeding, so this order just makes the card's own seed happen first.
		Debug.Log (CurrentQuestCard);
		Debug.Log (currentQuestCardState);
		Debug.Log (XP);
	}
    #endregion

    #region SARGJSON_METHODS
    //This region contains all the methods that requires to be updated while we change the server side json passed by the sarg server
    //Note:: All the add on json tokens should be added at the end of the method with a valid default value.
    public string SetStateFromServerJson(string jsonString) {
		//This method is called on every SARG Response.
		//Note:: Local pref data has to be updated so the method must be called to update the local state.

		try {
			// Returns string.Empty on success and a text reason otherwise: a null parse, an id
			// mismatch, an outdated server state, or an exception's message. Callers test the
			// string instead of catching. Newtonsoft fills the dictionary with boxed primitives
			// and JToken objects, which is why nested parts go through ToString and are parsed
			// again. A key read with the indexer is required. If it is missing,
			// KeyNotFoundException lands in the catch, and the setters that already ran keep their
			// new values.
			Dictionary<string, object> dict = JsonConvert.DeserializeObject<Dictionary<string, object>> (jsonString);
			// JSON text "null" parses to a null dictionary. That case is reported to the server
			// through SendErrorLog without a stack trace before returning.
			if (dict == null) {
				string description = "Dictionary is null after parsing server json";
				SendErrorLog (gConstants.ErrorCodes.ErrorServerLoadStateNull, description, false);
				return description;
			}

			// Local state is overwritten only when this id equals UserFbId. string.Equals here is
			// an ordinal, case-sensitive comparison.
			string userFbId = dict [MPK_USER_FB_ID].ToString();
			// This indexer runs before the id check. A payload without the ocean items key
			// therefore ends in the catch even when the ids would not have matched.
			Debug.Log (dict [MPK_OCEAN_TABLE_ITEMS].ToString ());
			if (Instance.UserFbId.Equals (userFbId)) {
				//Number Zero and One are table Id's.
				SRSetTableItems (0, dict [MPK_OCEAN_TABLE_ITEMS]);
				SRSetTableItems (1, dict [MPK_JUNGLE_TABLE_ITEMS]);
				// Prizes and upgrades look their keys up inside the whole dictionary through
				// GetPrefsKeyForTablePrizes and GetUpgradesKey. That keeps the JSON field names
				// tied to the local key constants.
				SRSetTablePrizes (0, dict);
				SRSetTablePrizes (1, dict);
				SRSetUpgrades (UpgradeType.Chip, dict);
				SRSetUpgrades (UpgradeType.Karma, dict);
				SRSetUpgrades (UpgradeType.Special, dict);

				// The Dollars, SpinTokens, GoldBars and InstantKarmaCount setters report the
				// difference from the cached value to cAnalyticsInterface. A server sync that
				// changes those counts is reported as a change of that size. Negative values are
				// refused by the setters and keep the previous count.
				Dollars = System.Convert.ToInt32 (dict [MPK_DOLLARS_COUNT]);
				Coins = System.Convert.ToInt32 (dict [MPK_COINS_COUNT]);
				SpinTokens = System.Convert.ToInt32 (dict [MPK_SPIN_TOKEN_COUNT]);
				Level = System.Convert.ToInt32 (dict [MPK_LEVEL_COUNT]);
				XP = System.Convert.ToInt32 (dict [MPK_XP_COUNT]);
				// Convert.ToBoolean accepts a boxed bool or the text "true"/"false" in any letter
				// case. Any other text throws into the catch.
				AfxSoundOn = System.Convert.ToBoolean (dict [MPK_AFX_SOUND_ON]);
				MusicSoundOn = System.Convert.ToBoolean (dict [MPK_MUSIC_SOUND_ON]);
				NotificationsOn = System.Convert.ToBoolean (dict [MPK_NOTIFICATIONS_ON]);
				// The nested token is turned back into JSON text and deserialized into a new
				// mNotificationInfo. The setter then saves it as a whole.
				NotificationInfo = JsonConvert.DeserializeObject<mNotificationInfo> (dict [MPK_NOTIFICATION_DATA].ToString ());
				LoginDailogShownTime = float.Parse (dict [MPK_LOGIN_DIALOG_SHOWN_TIME].ToString ());
				LoginDailogCanceled = System.Convert.ToInt32 (dict [MPK_LOGIN_DIALOG_CANCELED]);
				GoldBars = System.Convert.ToInt32 (dict [MPK_GOLD_BARS]);
				CoinScore = System.Convert.ToInt32 (dict [MPK_COIN_SCORE]);
				InstantKarmaCount = System.Convert.ToInt32 (dict [MPK_INSTANT_KARMA_COUNT]);

                // Only one key gates all three used counts. When MPK_INSTANT_KARMA_USED_COUNT is
                // present, the slot and wheel keys are required too, and a missing one throws into
                // the catch.
                if (dict.ContainsKey(MPK_INSTANT_KARMA_USED_COUNT))
                {
                    InstantKarmaUsedCount = System.Convert.ToInt32(dict[MPK_INSTANT_KARMA_USED_COUNT]);
                    SlotWinUsedCount = System.Convert.ToInt32(dict[MPK_WIN_SLOT_USED_COUNT]);
                    SpinWheelUsedCount = System.Convert.ToInt32(dict[MPK_SPIN_WHEEL_USED_COUNT]);
                }

                    // The state is applied before the card. When the card key is absent, card 1
                    // and state 0 are set together. State 0 passes IsValidCardUpdation because it
                    // equals INT_NON_TOTURIAL_SHOWN, the lower bound.
                    if (dict.ContainsKey (MPK_CURRENT_QUEST_CARD_STATE)) { 

					currentQuestCardState = System.Convert.ToInt32 (dict [MPK_CURRENT_QUEST_CARD_STATE]);
				}
				if (dict.ContainsKey (MPK_CURRENT_QUEST_CARD)) {

					// The CurrentQuestCard setter drops values outside 1 to 71. For example, a
					// server value of 0 leaves the local card unchanged and raises no error here.
					CurrentQuestCard = System.Convert.ToInt32 (dict [MPK_CURRENT_QUEST_CARD]);
				} else {
					//If Server doesnt have quest card state assign 1 for quest card so that parent function can be called.
					CurrentQuestCard=1;
					currentQuestCardState=0;

				}
				// This key and the four karma free-try keys below are optional. When they are
				// absent, the local values stay as they were.
				if(dict.ContainsKey (MPK_INSTANT_KARMA_FREE_TRIES)){
					
					InstantKarmaFreeTries = System.Convert.ToInt32 (dict [MPK_INSTANT_KARMA_FREE_TRIES]);
				}

				if(dict.ContainsKey (MPK_KARMA_FREE_TRY_CANDY_WALLS))
				{
					InstantKarmaFreeTryCandyWalls = System.Convert.ToBoolean (dict [MPK_KARMA_FREE_TRY_CANDY_WALLS]);
				}
				if(dict.ContainsKey(MPK_KARMA_FREE_TRY_COCA_WIND))
				{
					InstantKarmaFreeTryCocaWind =System.Convert.ToBoolean(dict [MPK_KARMA_FREE_TRY_COCA_WIND]);
				}
				if(dict.ContainsKey(MPK_KARMA_FREE_TRY_GUM_BALLS))
				{
					InstantKarmaFreeTryGumBall = System.Convert.ToBoolean (dict [MPK_KARMA_FREE_TRY_GUM_BALLS]);
				}
				if(dict.ContainsKey(MPK_KARMA_FREE_TRY_MEGA_DOZER))
				{
					InstantKarmaFreeTryMegaDozer = System.Convert.ToBoolean (dict [MPK_KARMA_FREE_TRY_MEGA_DOZER]);
				}

				// TableId is stored as given, with no range check. Its getter's default and the
				// table-item switch are what give the stored value meaning.
				TableId = System.Convert.ToInt32 (dict [MPK_TABLE_ID]);

				PrizeDropperCoins = System.Convert.ToInt32 (dict [MPK_PRIZE_DROPPER_COINS]);
				TotalPrizesOceanTable = System.Convert.ToInt32 (dict [MPK_TOTAL_PRIZES_OCEAN_TABLE]);

				// AppReviewed keeps the server text as is. IsReviewDialogAccepted is true only
				// when that text equals kAppReviewed.
				AppReviewed =dict [MPK_APP_REVIEWED].ToString ();
				PaidUserEventSent = System.Convert.ToBoolean (dict [MPK_PAID_USER_EVENT_SENT]);

				// The nested JArray's text is parsed again with fastJSON by the helpers at the end
				// of the class. A non-numeric element throws into the catch.
				TablesSelectedkarmaTypes = DeserialiseToIntArray (dict [MPK_TABLES_SELECTED_KARMA_TYPES].ToString());
				TablesSelectedkarmaFills = DeserialiseToFloatArray (dict [MPK_TABLES_SELECTED_KARMA_FILLS].ToString());
				UserLikedUsOnFb = System.Convert.ToBoolean (dict [MPK_USER_LIKED_US_FB]);

				// Marks that the server payload lacked a field the client expects. It changes only
				// the returned text, and the rest of the state is still applied.
				bool serverStateOutdated = false;
				if (dict.ContainsKey(MPK_NEXT_PRIZES)) {
					// Replaces the whole dictionary through the setter, which saves it at once.
					// Entries for tables not in the payload are gone afterwards.
					NextPrizes = JsonConvert.DeserializeObject<Dictionary<int, mNextPrize>> (dict [MPK_NEXT_PRIZES].ToString ());
				}
				else{
					//If the server state doesn't contain next prize, it means the server state is outdated, and should be corrected.
					PlayerPrefs.DeleteKey(MPK_NEXT_PRIZES);
					// With the cache set to null, reading NextPrizes through Debug.Log makes the
					// getter load the key again, or seed and save an empty dictionary if none is
					// found.
					_nextPrizes = null;
					Debug.Log (NextPrizes);
					serverStateOutdated = true;
				}

				if (dict.ContainsKey(MPK_TUTORIAL_INFO)) {
					TutorialInfo = System.Convert.ToInt32(dict[MPK_TUTORIAL_INFO]);
				}
				else{
					//If the server state doesn't contain tutorial info, it means the server state is outdated, and should be corrected.
					PlayerPrefs.DeleteKey(MPK_TUTORIAL_INFO);
					// With the cache back at its sentinel, the Debug.Log read makes the
					// TutorialInfo getter load the key again, or seed and save 0.
					_tutorialInfo = INT_NOT_INITIALIZED;
					Debug.Log (TutorialInfo);
					serverStateOutdated = true;
				}

				// A missing HUD flag falls back to false but, unlike next prizes and tutorial
				// info, does not mark the state outdated.
				if (dict.ContainsKey(MPK_OCEAN_HUD_PRIZE_VISIBLE)) {
					OceanHudPrizeVisible = System.Convert.ToBoolean (dict[MPK_OCEAN_HUD_PRIZE_VISIBLE]);
				} else {
					PlayerPrefs.DeleteKey(MPK_OCEAN_HUD_PRIZE_VISIBLE);
					OceanHudPrizeVisible = false;
					Debug.Log (OceanHudPrizeVisible);
				}

				if (dict.ContainsKey(MPK_JUNGLE_HUD_PRIZE_VISIBLE)) {
					JungleHudPrizeVisible = System.Convert.ToBoolean (dict[MPK_JUNGLE_HUD_PRIZE_VISIBLE]);
				} else {
					PlayerPrefs.DeleteKey(MPK_JUNGLE_HUD_PRIZE_VISIBLE);
					JungleHudPrizeVisible = false;
					Debug.Log (JungleHudPrizeVisible);
				}
			
				// The Diamonds setter silently ignores negative server values. When the key is
				// missing, the reseed through GetMPlayerPrimitiveSavedValue gives 0 if nothing is
				// saved under it.
				if (dict.ContainsKey(MPK_DIAMONDS_COUNT)) {
					Diamonds = System.Convert.ToInt32(dict [MPK_DIAMONDS_COUNT]);
				} else {
					PlayerPrefs.DeleteKey(MPK_DIAMONDS_COUNT);
					// The cache is cleared with the saved key, so the getter below reseeds both.
					_diamonds = INT_NOT_INITIALIZED;
					Debug.Log (Diamonds);
				}

				// The IAP keys are optional and never mark the state outdated. Each present value
				// below zero is dropped by its setter, which keeps the previous value.
				if (dict.ContainsKey(MPK_IAP_COINS_COUNT)) {
					IapCoinsCount = System.Convert.ToInt32(dict [MPK_IAP_COINS_COUNT]);
				} else {
					PlayerPrefs.DeleteKey(MPK_IAP_COINS_COUNT);
					// The IAP caches are cleared with their keys, so their getters report 0.
					_iapCoinsCount = INT_NOT_INITIALIZED;
					Debug.Log (IapCoinsCount);
				}

				if (dict.ContainsKey(MPK_IAP_COINS_PRICE)) {
					IapCoinsPrice = System.Convert.ToInt32(dict [MPK_IAP_COINS_PRICE]);
				} else {
					PlayerPrefs.DeleteKey(MPK_IAP_COINS_PRICE);
					_iapCoinsPrice = INT_NOT_INITIALIZED;
					Debug.Log (IapCoinsPrice);
				}

				if (dict.ContainsKey(MPK_IAP_BUCKS_COUNT)) {
					IapBucksCount = System.Convert.ToInt32(dict [MPK_IAP_BUCKS_COUNT]);
				} else {
					PlayerPrefs.DeleteKey(MPK_IAP_BUCKS_COUNT);
					_iapBucksCount = INT_NOT_INITIALIZED;
					Debug.Log (IapBucksCount);
				}

				if (dict.ContainsKey(MPK_IAP_BUCKS_PRICE)) {
					IapBucksPrice = System.Convert.ToInt32(dict [MPK_IAP_BUCKS_PRICE]);
				} else {
					PlayerPrefs.DeleteKey(MPK_IAP_BUCKS_PRICE);
					_iapBucksPrice = INT_NOT_INITIALIZED;
					Debug.Log (IapBucksPrice);
				}

				if (dict.ContainsKey(MPK_IAP_TOKENS_COUNT)) {
					IapTokenCount = System.Convert.ToInt32(dict [MPK_IAP_TOKENS_COUNT]);
				} else {
					PlayerPrefs.DeleteKey(MPK_IAP_TOKENS_COUNT);
					_iapSpinTokensCount = INT_NOT_INITIALIZED;
					Debug.Log (IapTokenCount);
				}

				if (dict.ContainsKey(MPK_IAP_TOKENS_PRICE)) {
					IapTokenPrice = System.Convert.ToInt32(dict [MPK_IAP_TOKENS_PRICE]);
				} else {
					PlayerPrefs.DeleteKey(MPK_IAP_TOKENS_PRICE);
					_iapSpinTokensPrice = INT_NOT_INITIALIZED;
					Debug.Log (IapTokenPrice);
				}

				if (dict.ContainsKey(MPK_IAP_POTIONS_COUNT)) {
					IapPotionsCount = System.Convert.ToInt32(dict [MPK_IAP_POTIONS_COUNT]);
				} else {
					PlayerPrefs.DeleteKey(MPK_IAP_POTIONS_COUNT);
					_iapPotionsCount = INT_NOT_INITIALIZED;
					Debug.Log (IapPotionsCount);
				}

				if (dict.ContainsKey(MPK_IAP_POTIONS_PRICE)) {
					IapPotionsPrice = System.Convert.ToInt32(dict [MPK_IAP_POTIONS_PRICE]);
				} else {
					PlayerPrefs.DeleteKey(MPK_IAP_POTIONS_PRICE);
					_iapPotionsPrice = INT_NOT_INITIALIZED;
					Debug.Log (IapPotionsPrice);
				}

				if (dict.ContainsKey(MPK_IAP_GOLDBARS_PRICE)) {
					IapGoldbarsPrice = System.Convert.ToInt32(dict [MPK_IAP_GOLDBARS_PRICE]);
				} else {
					PlayerPrefs.DeleteKey(MPK_IAP_GOLDBARS_PRICE);
					_iapGoldBarsPrice = INT_NOT_INITIALIZED;
					Debug.Log (IapGoldbarsPrice);
				}

				if (dict.ContainsKey(MPK_IAP_GOLDBARS_COUNT)) {
					IapGoldbarsCount = System.Convert.ToInt32(dict [MPK_IAP_GOLDBARS_COUNT]);
				} else {
					PlayerPrefs.DeleteKey(MPK_IAP_GOLDBARS_COUNT);
					_iapGoldBarsCount = INT_NOT_INITIALIZED;
					Debug.Log (IapGoldbarsCount);
				}

				// Returning a message, rather than throwing, lets the caller push a corrected
				// state to the server after the local one has been refreshed.
				if (serverStateOutdated)
					return "Server State Outdated.";
				else
					return string.Empty;

			} else {
				// On a mismatch nothing has been written yet. Only the two reads before the check
				// have happened.
				return "local and server facebook Ids mismatch.";
			}
		} catch (Exception ex) {
			// Every failure after the parse ends here, including a missing required key, a bad
			// number or a null nested list. Any changes made by setters before the failure stay in
			// the caches and prefs.
			return "Exception: " + ex.Message;
		}
	}
    
    /// <summary>
    /// Deserializes the token's JSON text and hands the list to SaveTableItems, which replaces the
    /// cache and prefs for table 0 or 1. A JSON null gives a null list, and items.Count then throws
    /// into the caller's catch.
    /// </summary>
    private void SRSetTableItems(int tableId, object rawJson) {
		List<mTableItemState> items = JsonConvert.DeserializeObject<List<mTableItemState>> (rawJson.ToString ());
		Debug.Log (tableId+"=-==-="+items.Count);
		SaveTableItems (tableId, items);
	}
    
    /// <summary>
    /// The cache is set before saving, so the new dictionary is in memory even if SaveTablePrizes
    /// skips the write. A JSON null gives a null dictionary, and prizesDict.Count throws first.
    /// </summary>
    private void SRSetTablePrizes(int tableId, Dictionary<string, object> wholeDict) {
		string tablePrizesIdentifier = GetPrefsKeyForTablePrizes (tableId);
		string tablePrizesJson = wholeDict [tablePrizesIdentifier].ToString();
		Dictionary<int, mPrizeSet> prizesDict = JsonConvert.DeserializeObject<Dictionary<int, mPrizeSet>> (tablePrizesJson);
		Debug.Log (tableId+"=-==-="+prizesDict.Count);
		SetPrizesDictForTable (tableId, prizesDict);
		SaveTablePrizes (tableId, prizesDict);
	}
    
    /// <summary>
    /// SaveUpgrades serializes whatever GetUpgradesDict returns, not a parameter. SetUpgradesDict
    /// must therefore run first, or the save would write the old cache.
    /// </summary>
    private void SRSetUpgrades(UpgradeType upType, Dictionary<string, object> wholeDict) {
		string upgradeIdentifier = GetUpgradesKey (upType);
		string upgradeStringState = wholeDict [upgradeIdentifier].ToString();
		Dictionary<int, mUpgradeState> upgradesDict = JsonConvert.DeserializeObject<Dictionary<int, mUpgradeState>> (upgradeStringState);
		Debug.Log (upType+"=-==-="+upgradesDict.Count);
		SetUpgradesDict (upType, upgradesDict);
		SaveUpgrades (upType);
	}
    
    /// <summary>
    /// Builds the payload from the getters, so any property not yet read is seeded, and usually
    /// saved, as a side effect. Keys match those SetStateFromServerJson reads, plus
    /// MPK_TIME_TO_AWARD_SPIN, which is the current time converted by cUtils.ConvertFromTimeToUnix
    /// and is not read back there. Collections become nested JSON structures. A constant repeated
    /// in this initializer would throw ArgumentException at run time.
    /// </summary>
    public string GetStateJsonForServer() {
		//Note:: Serializes everything into a single json string.
		return JsonConvert.SerializeObject (new Dictionary<string, object>() {
			{MPK_USER_FB_ID,UserFbId},
			{MPK_XP_COUNT,XP},
			{MPK_LEVEL_COUNT,Level},
			{MPK_COIN_SCORE,CoinScore},
			{MPK_COINS_COUNT,Coins},
			{MPK_DOLLARS_COUNT,Dollars},
			{MPK_GOLD_BARS,GoldBars},
			{MPK_SPIN_TOKEN_COUNT,SpinTokens},
			{MPK_INSTANT_KARMA_COUNT,InstantKarmaCount},
			{MPK_INSTANT_KARMA_USED_COUNT,InstantKarmaUsedCount},
			{MPK_WIN_SLOT_USED_COUNT,SlotWinUsedCount},
			{MPK_SPIN_WHEEL_USED_COUNT,SpinWheelUsedCount},
			{MPK_CURRENT_QUEST_CARD, CurrentQuestCard},
			{MPK_CURRENT_QUEST_CARD_STATE, currentQuestCardState},
			{MPK_INSTANT_KARMA_FREE_TRIES,InstantKarmaFreeTries},
			{GetPrefsKeyForTablePrizes(0), GetTablePrizes(0)},
			{GetPrefsKeyForTablePrizes(1), GetTablePrizes(1)},
			{GetUpgradesKey(UpgradeType.Chip), GetUpgrades(UpgradeType.Chip)},
			{GetUpgradesKey(UpgradeType.Karma), GetUpgrades(UpgradeType.Karma)},
			{GetUpgradesKey(UpgradeType.Special), GetUpgrades(UpgradeType.Special)},
			{MPK_TABLE_ID,TableId},
			{MPK_OCEAN_TABLE_ITEMS, OceanTableItems},
			{MPK_JUNGLE_TABLE_ITEMS, JungleTableItems},
			{MPK_LOGIN_DIALOG_SHOWN_TIME,LoginDailogShownTime},
			{MPK_LOGIN_DIALOG_CANCELED,LoginDailogCanceled},
			{MPK_PRIZE_DROPPER_COINS,PrizeDropperCoins},
			{MPK_TOTAL_PRIZES_OCEAN_TABLE,TotalPrizesOceanTable},
			{MPK_TIME_TO_AWARD_SPIN,cUtils.ConvertFromTimeToUnix(DateTime.Now)},
			{MPK_TABLES_SELECTED_KARMA_TYPES, TablesSelectedkarmaTypes},
			{MPK_TABLES_SELECTED_KARMA_FILLS, TablesSelectedkarmaFills},
			{MPK_AFX_SOUND_ON, AfxSoundOn},
			{MPK_MUSIC_SOUND_ON, MusicSoundOn},
			{MPK_NOTIFICATIONS_ON, NotificationsOn},
			{MPK_NOTIFICATION_DATA, NotificationInfo},
			{MPK_KARMA_FREE_TRY_CANDY_WALLS, InstantKarmaFreeTryCandyWalls},
			{MPK_KARMA_FREE_TRY_COCA_WIND,InstantKarmaFreeTryCocaWind},
			{MPK_KARMA_FREE_TRY_GUM_BALLS,InstantKarmaFreeTryGumBall},
			{MPK_KARMA_FREE_TRY_MEGA_DOZER,InstantKarmaFreeTryMegaDozer},
			{MPK_USER_LIKED_US_FB,UserLikedUsOnFb},
			{MPK_PAID_USER_EVENT_SENT,PaidUserEventSent},
			{MPK_APP_REVIEWED, AppReviewed},
			{MPK_NEXT_PRIZES, NextPrizes},
			{MPK_TUTORIAL_INFO, TutorialInfo},
			{MPK_OCEAN_HUD_PRIZE_VISIBLE, OceanHudPrizeVisible},
			{MPK_JUNGLE_HUD_PRIZE_VISIBLE, JungleHudPrizeVisible},
			{MPK_DIAMONDS_COUNT, Diamonds},
			{MPK_IAP_COINS_COUNT,IapCoinsCount},
			{MPK_IAP_COINS_PRICE,IapCoinsPrice},
			{MPK_IAP_BUCKS_COUNT,IapBucksCount},
			{MPK_IAP_BUCKS_PRICE,IapBucksPrice},
			{MPK_IAP_TOKENS_COUNT,IapTokenCount},
			{MPK_IAP_TOKENS_PRICE,IapTokenPrice},
			{MPK_IAP_POTIONS_COUNT,IapPotionsCount},
			{MPK_IAP_POTIONS_PRICE,IapPotionsPrice},
			{MPK_IAP_GOLDBARS_COUNT,IapGoldbarsCount},
			{MPK_IAP_GOLDBARS_PRICE,IapGoldbarsPrice}
		});
	}
    #endregion
    
    #region TABLE_ITEMS_AND_PRIZES_RELATED_METHODS
    //This region contains all methodcs associated with Tableitems and prizes related ones.

    //Note:: Hack::This method must not create the prefs.All methods that are associated with player data(appart from button clicks) must consider the window scene scenario which is causing the unity engine to freeze.
    //Applicable for all methods associates with player removal methods and player data.
    public List<mTableItemState> OceanTableItems
    {
        // Loads lazily. While the cache is null it reads the JSON from PlayPrefs. On a miss it
        // takes cMasterPrefsConverter's items for table 0 and saves them, and otherwise it
        // deserializes the saved text. A stored JSON null leaves the cache null, so the next get
        // reads again.
        get {
            if (_oceanTableItems == null) {
                string itemJson = PlayPrefs.GetString (MPK_OCEAN_TABLE_ITEMS,STRING_NOT_SAVED);
                if (itemJson == STRING_NOT_SAVED) {
                    _oceanTableItems = cMasterPrefsConverter.GetConvertedTableItems (0);
                    SaveOceanTableItems (_oceanTableItems);
                } else {
                    _oceanTableItems = JsonConvert.DeserializeObject<List<mTableItemState>> (itemJson);
                }
            }
            return _oceanTableItems;
        }
    }

    /// <summary>
    /// Same pattern as OceanTableItems, for table 1 under MPK_JUNGLE_TABLE_ITEMS.
    /// </summary>
    public List<mTableItemState> JungleTableItems {
        get {
            if (_jungleTableItems == null) {
                string itemJson = PlayPrefs.GetString (MPK_JUNGLE_TABLE_ITEMS,STRING_NOT_SAVED);
                if (itemJson == STRING_NOT_SAVED) {
                    _jungleTableItems = cMasterPrefsConverter.GetConvertedTableItems (1);
                    SaveJungleTableItems (_jungleTableItems);
                } else {
                    _jungleTableItems = JsonConvert.DeserializeObject<List<mTableItemState>> (itemJson);
                }
            }
            return _jungleTableItems;
        }
    }
    
    /// <summary>
    /// Only ids 0 and 1 are stored. Any other id is logged as an error and nothing is saved.
    /// </summary>
    public void SaveTableItems(int tableId,List<mTableItemState> items) {
		switch (tableId) {
		case 0:
			SaveOceanTableItems (items);
			break;
		case 1:
			SaveJungleTableItems (items);
			break;
		default:
			Debug.LogError("Invalid tableId : "+tableId);
			break;
		}
	}

    /// <summary>
    /// The caller's list itself becomes the cache, so later changes the caller makes to it show up
    /// in memory but reach prefs only on the next save. A null list is cached first, then throws at
    /// items.Count before anything is stored.
    /// </summary>
    private void SaveOceanTableItems(List<mTableItemState> items) {
        //The method should called only from SaveTableItems().
        _oceanTableItems = items;
        Debug.Log("ocean table items: " + _oceanTableItems.Count);
        string jsonString = JsonConvert.SerializeObject(_oceanTableItems);
        PlayPrefs.SetString(MPK_OCEAN_TABLE_ITEMS, jsonString);
    }
    /// <summary>
    /// Jungle counterpart of SaveOceanTableItems, with the same caching and the same null
    /// behaviour.
    /// </summary>
    private void SaveJungleTableItems(List<mTableItemState> items) {
        _jungleTableItems = items;
        Debug.Log("jungle table items: " + _jungleTableItems.Count);
        string jsonString = JsonConvert.SerializeObject(_jungleTableItems);
        PlayPrefs.SetString(MPK_JUNGLE_TABLE_ITEMS, jsonString);
    }

    /// <summary>
    /// Snapshots the live table into saved states, and only while the main menu is the active UI;
    /// otherwise it returns without saving. It picks the gSimulation list by TableId, skips null
    /// slots and entries without an instance, populates one mTableItemState per entry, and saves
    /// the list under TableId.
    /// </summary>
    public void CopyTableItemsToPrefsData() {
		Debug.Log ("Copying table items to player data.");
		//Hack:: Sometimes TableScenes are not been converted to savable states.
		if (cUI.activeId != cUI.UI.mainMenu)
			return;
		
		List<mTableItemState> items = new List<mTableItemState>();
		List<mTableInstance> tableItems = null;
		// The carnival constant selects the ocean list. Every other TableId value selects the
		// jungle list.
		if (Instance.TableId == ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE) {
			tableItems = gSimulation.tableItems_Ocean;
		} else {
			tableItems = gSimulation.tableItems_Jungle;
		}

		foreach (mTableInstance tableItem in tableItems) {
			if (tableItem != null && tableItem.instance != null) {

				mTableItemState itemState = new mTableItemState ();
				itemState.Populate (tableItem);
				items.Add (itemState);
			}
		}
		// The list reaches prefs only if TableId holds 0 or 1. For any other id, SaveTableItems
		// logs an error and drops the list.
		SaveTableItems (TableId,items);

    }

    /// <summary>
    /// Returns the cached dictionary, or loads it once. Saved JSON is deserialized; when none is
    /// saved, the converter's prizes are saved and then cached. For an id other than 0 or 1, each
    /// helper reports ErrorPrizeInvalidTableId along the way.
    /// </summary>
    public Dictionary<int, mPrizeSet> GetTablePrizes(int tableId) {
        Dictionary<int, mPrizeSet> dict = GetPrizesDictForTable(tableId);
        if (dict == null) {
            string tablePrizesIdentifier = GetPrefsKeyForTablePrizes(tableId);
            string dictJsonString = PlayPrefs.GetString(tablePrizesIdentifier,STRING_NOT_SAVED);
            if (dictJsonString == STRING_NOT_SAVED) {
                dict = cMasterPrefsConverter.GetConvertedPrizes(tableId);
                SaveTablePrizes(tableId, dict);
            } else {
                dict = JsonConvert.DeserializeObject<Dictionary<int, mPrizeSet>>(dictJsonString);
            }
            SetPrizesDictForTable(tableId, dict);
        }
        return dict;
    }
    
    public void AddTablePrizeCount(int tableId, int prizeId, int color, int count) {
		//This must be the only method to alter prize color counts for any given tableId.

		//Note:: Yellow = 0 , Blue =1 , Red = 2.

		Dictionary<int, mPrizeSet> dict = GetTablePrizes (tableId);

		// An unknown prizeId, or a null dictionary from an invalid table id, sends
		// ErrorPrizeInvalidIdOrNull with a stack trace and changes nothing.
		if (dict != null && dict.ContainsKey (prizeId)) {
			mPrizeSet prizeSet = dict [prizeId];
			switch (color) {
			case 0:
				// The set is updated in place before validation; a rejected count is dropped
				// with the cache below.
				prizeSet.yellowCount += count;
				break;
			case 1:
				prizeSet.blueCount += count;
				break;
			case 2:
				prizeSet.redCount += count;
				break;
			default:
				// An unknown color returns before any count changes and before any save.
				Debug.Log ("tried to update invalid color :" + color);
				return;
			}
			// Example: yellowCount 3 with count -5 gives -2, which fails the check and drops the
			// cache. With count -3 it gives 0, which passes, and the whole table dictionary is
			// saved.
			if (IsValidPrizeUpdate (prizeSet)) {
				SaveTablePrizes (tableId, dict);
			} else {
				//This is fetal error. The system must not allow the prize count to be in negative values. Total prize count on that table must be re-evaluated again.
				string description = "tableId="+tableId+",prizeId="+prizeId+",color="+color+",count="+count;
                SendErrorLog(gConstants.ErrorCodes.ErrorPrizeNegativeComsume, description,true);
				// The cache drops the rejected count; the next read takes the saved prizes again.
				SetPrizesDictForTable(tableId, null);
			}
		} else {
            //This condition is possible if the server state doesn't have client consited prize Id.
            //Note basiclly all prizes in out of date dict will be assigned as zero, due to that tableItem will skip over assuming there is no prize.
            string description = "tableId="+tableId+",prizeId="+prizeId+",color="+color+",count="+count;
            SendErrorLog(gConstants.ErrorCodes.ErrorPrizeInvalidIdOrNull, description,true);
		}
	}

    /// <summary>
    /// Serializes the whole table dictionary and stores it under the table's key. When the JSON
    /// text is empty, nothing is written and the report carries UserFbId, read through Instance.
    /// </summary>
    private void SaveTablePrizes(int tableId, Dictionary<int, mPrizeSet> tablePrizes) {
        //Note:: This method internally converted Dictionary into json and save into prefs.
        string dictJsonString = JsonConvert.SerializeObject(tablePrizes);
        if (string.IsNullOrEmpty(dictJsonString)) {
			//This is a fetal error.
			//if json string becomes zero there is no way to retreved the prefData so it will be initialized with the db data.
			string description = "user's fbId="+Instance.UserFbId;
            SendErrorLog(gConstants.ErrorCodes.ErrorPrizePrizeJsonNullOnSave, description,true);
			return;
		}

		string tablePrizesIdentifier = GetPrefsKeyForTablePrizes(tableId);
        PlayPrefs.SetString(tablePrizesIdentifier, dictJsonString);
    }

    /// <summary>
    /// Zero is allowed. Only a negative count in one of the three colors rejects the set.
    /// </summary>
    private bool IsValidPrizeUpdate(mPrizeSet updatedPrize) {
        return updatedPrize.yellowCount >= 0 && updatedPrize.blueCount >= 0 && updatedPrize.redCount >= 0;
    }

    /// <summary>
    /// Ids 0 and 1 map to the ocean and jungle caches. Any other id reports the error and returns
    /// null, which GetTablePrizes treats like an unloaded cache.
    /// </summary>
    private Dictionary<int, mPrizeSet> GetPrizesDictForTable(int tableId) {
        if (tableId == 0)
            return _oceanTablePrizes;
        else if (tableId == 1)
            return _jungleTablePrizes;
        string description = "Invalid tableId passed on GetPrizesDict tableId="+tableId;
        SendErrorLog(gConstants.ErrorCodes.ErrorPrizeInvalidTableId,description,true);
        return null;
    }

    /// <summary>
    /// For an invalid id, the error is reported and neither cache changes.
    /// </summary>
    private void SetPrizesDictForTable(int tableId,Dictionary<int,mPrizeSet> prizes) {
        if (tableId == 0)
            _oceanTablePrizes = prizes;
        else if (tableId == 1)
            _jungleTablePrizes = prizes;
        else{
            string description = "Invalid tableId passed on SetPrizesDict tableId="+tableId;
            SendErrorLog(gConstants.ErrorCodes.ErrorPrizeInvalidTableId,description,true);
        }
    }

    /// <summary>
    /// Maps 0 and 1 to their keys. Any other id is reported and gets back the string.Empty the
    /// method started with.
    /// </summary>
    private string GetPrefsKeyForTablePrizes(int tableId) {
        string tablePrizesIdentifier = string.Empty;
        if (tableId == 0)
            tablePrizesIdentifier = MPK_OCEAN_TABLE_PRIZES;
        else if (tableId == 1)
            tablePrizesIdentifier = MPK_JUNGLE_TABLE_PRIZES;
        else{
            string description = "Invalid tableId passed on GetPrefsKeyForTablePrizes tableId="+tableId;
            SendErrorLog(gConstants.ErrorCodes.ErrorPrizeInvalidTableId,description,true);
        }
        return tablePrizesIdentifier;
    }
    #endregion

    #region UPGRADE_RELATED_METHODS
    //This region contains all methods that are associated with Upgrades and dealt only with Upgrades.
    private Dictionary<int, mUpgradeState> GetUpgrades(UpgradeType upgradeType_) {
        Dictionary<int, mUpgradeState> dict = GetUpgradesDict(upgradeType_);
        if (dict == null) {
            string upgradeIdentifier = GetUpgradesKey(upgradeType_);
            string dictJsonString = PlayPrefs.GetString(upgradeIdentifier,string.Empty);
            if (string.IsNullOrEmpty(dictJsonString)) {
                dict = cMasterPrefsConverter.GetConvertedUpgrades(upgradeType_);
                SetUpgradesDict(upgradeType_, dict);
                SaveUpgrades(upgradeType_);
            } else {
                dict = JsonConvert.DeserializeObject<Dictionary<int, mUpgradeState>>(dictJsonString);
                SetUpgradesDict(upgradeType_, dict);
            }
        }
        return dict;
    }

    /// <summary>
    /// Returns the cached state object itself, so callers change it in place. They must call
    /// SaveUpgrades with the same type for the change to persist. An unknown id reports
    /// ErrorUpgradesInvalidId and returns null.
    /// </summary>
    public mUpgradeState GetUpgrade(UpgradeType upgradeType_,int upgradeId) {
        Dictionary<int, mUpgradeState> dict = GetUpgrades(upgradeType_);
        if (dict.ContainsKey(upgradeId))
            return dict[upgradeId];

        string description = "Invalid upgradeId passed ="+upgradeId;
        SendErrorLog(gConstants.ErrorCodes.ErrorUpgradesInvalidId, description,true);
        return null;
    }

    /// <summary>
    /// Any type other than Chip and Karma maps to the special key. The two helpers below use the
    /// same fallback, so all three stay in step.
    /// </summary>
    private string GetUpgradesKey(UpgradeType upgradeType_) {
        if (upgradeType_ == UpgradeType.Chip)
            return MPK_UPGRADES_CHIPS;
        else if (upgradeType_ == UpgradeType.Karma)
            return MPK_UPGRADES_KARMA;
        return MPK_UPGRADES_SPECIAL;
    }

    private Dictionary<int, mUpgradeState> GetUpgradesDict(UpgradeType upgradeType_) {
        if (upgradeType_ == UpgradeType.Chip)
            return _chipUpgrades;
        else if (upgradeType_ == UpgradeType.Karma)
            return _karmaUpgrades;
        return _specialUpgrades;
    }

    private void SetUpgradesDict(UpgradeType upgradeType_, Dictionary<int, mUpgradeState> deserializedDict) {
        if (upgradeType_ == UpgradeType.Chip)
            _chipUpgrades = deserializedDict;
        else if (upgradeType_ == UpgradeType.Karma)
            _karmaUpgrades = deserializedDict;
        else
            _specialUpgrades = deserializedDict;
    }

    /// <summary>
    /// Public so that callers who changed a state returned by GetUpgrade can persist the whole
    /// dictionary for that type.
    /// </summary>
    public void SaveUpgrades(UpgradeType upgradeType_) {
        Dictionary<int, mUpgradeState> dict = GetUpgradesDict(upgradeType_);
        string dictJsonString = JsonConvert.SerializeObject(dict);
        if (string.IsNullOrEmpty(dictJsonString)) {
			//This is a fetal error.
			//if json string becomes zero there is no way to retreved the prefData so it will be initialized with the db data.
			string description = "user's fbId="+Instance.UserFbId;
            SendErrorLog(gConstants.ErrorCodes.ErrorUpgradesJsonNullOnSave,description,true);
			return;
		}

        string upgradeIdentifier = GetUpgradesKey(upgradeType_);
        PlayPrefs.SetString(upgradeIdentifier, dictJsonString);
    }
    #endregion

    #region QUEST_CARD_RELATED_METHODS

    //This region contains all methods associated with Quest card.
    //Hack :: Some preconverted versions has missunder stood of tutorialstate from quest state.
    //Hack :: CurrentQuestCardState should be initialized with minus one instead with zero.
    //Hack:: Master prefs shouldn't initialized on instantiation. Instead must be initialized when asked.
    public int CurrentQuestCard {
        // Seeds card 1 when nothing is saved and writes it back. The Debug.Log reads the property
        // again, which now returns the cache without reloading.
        get {
            if (_currentQuestCard == INT_NOT_INITIALIZED) {
                _currentQuestCard = PlayPrefs.GetInt (MPK_CURRENT_QUEST_CARD,INT_NOT_SAVED);
                if (_currentQuestCard == INT_NOT_SAVED) {
                    _currentQuestCard = 1;
                    PlayPrefs.SetInt (MPK_CURRENT_QUEST_CARD, _currentQuestCard);
                    Debug.Log (CurrentQuestCard);
                }
            }
            return _currentQuestCard;
        }

        // Values outside 1 to 71 are dropped silently, with cache and prefs left unchanged. For
        // example, 0 or 72 does nothing. The getter does not apply this range to a value loaded
        // from prefs.
        set {
			if(value>0 && value <=71)
			{
            _currentQuestCard = value;
            PlayPrefs.SetInt (MPK_CURRENT_QUEST_CARD, _currentQuestCard);
			}
        }
    }

    /// <summary>
    /// When no state is saved, the seed comes from InitCardState for the current card. That reads
    /// CurrentQuestCard, so it may seed the card as well.
    /// </summary>
    public int currentQuestCardState
    {
        get
        {
            if (_currentQuestCardState == INT_NOT_INITIALIZED)
            {
                _currentQuestCardState = PlayPrefs.GetInt(MPK_CURRENT_QUEST_CARD_STATE, INT_NOT_SAVED);
                if (_currentQuestCardState == INT_NOT_SAVED)
                {
                    _currentQuestCardState = InitCardState(CurrentQuestCard);
                    PlayPrefs.SetInt(MPK_CURRENT_QUEST_CARD_STATE, _currentQuestCardState);
                }
            }
            return _currentQuestCardState;
        }
        set
        {
            // Only states from 0 to 0xFFF are stored. Anything else is reported through
            // IsValidCardUpdation and dropped.
            if (IsValidCardUpdation(value))
            {
                _currentQuestCardState = value;
                PlayPrefs.SetInt(MPK_CURRENT_QUEST_CARD_STATE, _currentQuestCardState);
            }
        }
    }

    /// <summary>
    /// Forwards to InitializeCardStates; the two names give one result.
    /// </summary>
    private int InitCardState(int tierId)
    {
        return InitializeCardStates(tierId);
    }

    /// <summary>
    /// A tierId outside 0 to 70 logs an error and returns 0 before any flags are built.
    /// </summary>
    private int InitializeCardStates(int tierId) {
		//error checking
		if (tierId < 0 || tierId > 70) {
			Debug.LogError ("Error! value is invalid."+tierId);
			return 0;
		}

		// Twelve flags, one per bit from 0 to 11. That matches the 0xFFF ceiling
		// IsValidCardUpdation allows.
		bool[] cardStates = new bool[12] { false, false, false, false, false, false, false, false, false, false, false, false };

		int cardState = 0;
		for (int i = 0; i < 12; i++) {
			if (cardStates [i]) {
				// Each true flag sets bit i of the result, so flags 0 and 2 true would give 1 + 4
				// = 5. Because every flag above is false, the value returned here is always 0.
				cardState = cardState | (1 << i);
			}
		}
		return cardState;
	}

    /// <summary>
    /// 0xFFF is 4095, all twelve low bits set, so any mask of the twelve flags passes. For example,
    /// 4096 or -1 is reported with UserFbId and rejected.
    /// </summary>
    private bool IsValidCardUpdation(int newState) {
        int hardMaxState = 0xFFF;
        if (newState < INT_NON_TOTURIAL_SHOWN || newState > hardMaxState) {
			//Hard error that should'nt be happended.
			string description = "Error! New quest card state value is invalid";
			description= description + "user's fbId="+Instance.UserFbId;
            SendErrorLog(gConstants.ErrorCodes.ErrorQuestCardInvalideState,description,true);
            return false;
        }
		return true;
    }
    #endregion

    #region Achievements
    /// <summary>
    /// Loads once. An absent or empty string seeds from
    /// cMasterPrefsConverter.InitializeAchievements and saves it, and otherwise the saved JSON is
    /// deserialized.
    /// </summary>
    private Dictionary<int, int> GetAchievements() {
        if (_achievements == null) {
            string achvString = PlayPrefs.GetString(MPK_ACHIEVEMENTS, string.Empty);
            if (string.IsNullOrEmpty(achvString)) {
                _achievements = cMasterPrefsConverter.InitializeAchievements();
                SaveAchievements();
            } else {
                _achievements = JsonConvert.DeserializeObject<Dictionary<int, int>>(achvString);
            }
        }
        return _achievements;
    }

    /// <summary>
    /// Replaces the whole dictionary and saves it at once.
    /// </summary>
    private void SetAchievements(Dictionary<int, int> achDict) {
        _achievements = achDict;
        SaveAchievements();
    }

    /// <summary>
    /// Returns -1 for an id not in the dictionary. GetAchievements runs first, so the dictionary
    /// IsAchievementIdValid checks has already been loaded.
    /// </summary>
    public int GetAchievement(int achievementId) {
        Dictionary<int, int> dict = GetAchievements();
        if (IsAchievementIdValid(achievementId)) {
            return dict[achievementId];
        }
        return -1;
    }

    /// <summary>
    /// Saves only on a real change. Setting the current value logs a warning and skips the write,
    /// and an unknown id is ignored after IsAchievementIdValid logs it.
    /// </summary>
    public void SetAchievement(int achievementId,int newState) {
        Dictionary<int, int> dict = GetAchievements();
        if (IsAchievementIdValid(achievementId)) {
            if (dict[achievementId] != newState) {
                dict[achievementId] = newState;
                SaveAchievements();
            } else {
                Debug.LogWarning("Tried to SetAcheivement to same state.");
            }
        }
    }

    /// <summary>
    /// Serializes the cached dictionary. An empty result is logged and nothing is stored.
    /// </summary>
    private void SaveAchievements() {
        string achvString = JsonConvert.SerializeObject(_achievements);
        if (string.IsNullOrEmpty(achvString)) {
            Debug.LogError("Fetal error while trying to save achievements.");
            return;
        }
        PlayPrefs.SetString(MPK_ACHIEVEMENTS, achvString);
    }

    /// <summary>
    /// Reads _achievements directly, so it relies on the caller having loaded it through
    /// GetAchievements.
    /// </summary>
    private bool IsAchievementIdValid(int achvId) {
        if (_achievements.ContainsKey(achvId))
            return true;
        Debug.LogError("AchievementId is invalide :" + achvId + ".");
        return false;
    }
    #endregion

    #region INT_RELATED_METHODS

    #region CURRENCIES
    /// <summary>
    /// The first read goes through GetMPlayerPrimitiveSavedValue, which seeds from
    /// gPlayer.data.dollars and saves that value when the key is absent.
    /// </summary>
    public int Dollars {
        get {
            if (_dollars == INT_NOT_INITIALIZED) {
                _dollars = GetMPlayerPrimitiveSavedValue(MPK_DOLLARS_COUNT);
            }
            return _dollars;
        }
        set {
			// Negative values are refused with an error log. The analytics delta is value minus
			// the cache, so going from 100 to 150 reports 50 as bucks.
			if (value >= 0) {
				//Note:: Sends analytics to the AF.
				cAnalyticsInterface.SoftCurrency (SoftCurrencyType.Bucks,value-_dollars);
				_dollars = value;
				PlayPrefs.SetInt (MPK_DOLLARS_COUNT, _dollars);
			} else {
				Debug.LogError ("Invalid updation.");
			}
        }
    }

    /// <summary>
    /// Same loading as Dollars, seeded from gPlayer.data.coins. The setter sends no analytics.
    /// </summary>
    public int Coins {
        get {
            if (_coins == INT_NOT_INITIALIZED) {
                _coins = GetMPlayerPrimitiveSavedValue(MPK_COINS_COUNT);
            }
            return _coins;
        }
        set {
			if (value >= 0) {
				_coins = value;
				PlayPrefs.SetInt (MPK_COINS_COUNT, _coins);
			} else {
            Debug.LogError("Invalid updation.");
        }
		}
    }

    /// <summary>
    /// Seeds 0 through GetMPlayerPrimitiveSavedValue. Unlike Coins, a negative value is ignored
    /// without any log.
    /// </summary>
    public int Diamonds
    {
        get
        {
            if (_diamonds== INT_NOT_INITIALIZED)
            {
                _diamonds = GetMPlayerPrimitiveSavedValue(MPK_DIAMONDS_COUNT);
            }
            return _diamonds;
        }
        set
        {
            if (value >= 0)
            {
                _diamonds = value;
                PlayPrefs.SetInt(MPK_DIAMONDS_COUNT, _diamonds);
                Debug.Log("Saving Pref");
            }
        }
    }

    /// <summary>
    /// Seeded from gPlayer.data.spinTokens. The setter refuses negatives and reports the delta as
    /// spin tokens; for example, going from 3 to 2 reports -1.
    /// </summary>
    public int SpinTokens {
        get {
            if (_spinTokens == INT_NOT_INITIALIZED) {
                _spinTokens = GetMPlayerPrimitiveSavedValue(MPK_SPIN_TOKEN_COUNT);
            }
            return _spinTokens;
        }
        set {
			if (value >= 0) {
				//Note:: Sends analytics to the AF.

				cAnalyticsInterface.SoftCurrency (SoftCurrencyType.SpinTokens,value-_spinTokens);
				_spinTokens = value;
				PlayPrefs.SetInt (MPK_SPIN_TOKEN_COUNT, _spinTokens);
			} else {
				Debug.LogError ("Invalid updation.");
			}
        }
    }

    /// <summary>
    /// Loads its key directly rather than through GetMPlayerPrimitiveSavedValue. It seeds from
    /// gPlayer.dataExt.bonusCoins and writes that back. The setter reports the delta as gold bars.
    /// </summary>
    public int GoldBars {
        get {
            if (_goldBars == INT_NOT_INITIALIZED) {
                _goldBars = PlayPrefs.GetInt (MPK_GOLD_BARS,INT_NOT_SAVED);
                if (_goldBars == INT_NOT_SAVED) {
                    //Note:: For existing players this may not be initialized.
                    _goldBars = gPlayer.dataExt.bonusCoins;
                    PlayPrefs.SetInt (MPK_GOLD_BARS, _goldBars);
                }
            }
            return _goldBars;
        }
        set {
			if (value >= 0) {
				cAnalyticsInterface.SoftCurrency (SoftCurrencyType.GoldBars,value-_goldBars);
				_goldBars = value;
				PlayPrefs.SetInt (MPK_GOLD_BARS, _goldBars);
			} else {
            Debug.LogError("Invalid updation.");
        }
		}
    }

    /// <summary>
    /// Seeds from gPlayer.dataExt.instantKarmaCount. The setter refuses negatives and reports the
    /// delta as instant karma.
    /// </summary>
    public int InstantKarmaCount {
        get {
            if (_instantKarmaCount == INT_NOT_INITIALIZED) {
                _instantKarmaCount = PlayPrefs.GetInt (MPK_INSTANT_KARMA_COUNT,INT_NOT_SAVED);
                if (_instantKarmaCount == INT_NOT_SAVED) {
                    _instantKarmaCount = gPlayer.dataExt.instantKarmaCount;
                    PlayPrefs.SetInt (MPK_INSTANT_KARMA_COUNT, _instantKarmaCount);
                }
            }
            return _instantKarmaCount;
        }
        set {
			if (value >= 0) {
				cAnalyticsInterface.SoftCurrency (SoftCurrencyType.InstantKarma,value-_instantKarmaCount);
				_instantKarmaCount = value;
			PlayPrefs.SetInt (MPK_INSTANT_KARMA_COUNT, _instantKarmaCount);
			} else {
				Debug.LogError ("Invalid updation.");
        }
		}
    }

    /// <summary>
    /// Starts at 0 when nothing is saved, and the seed is written back. Negative values are refused
    /// with an error log. The two counters below follow the same pattern under their own keys.
    /// </summary>
    public int InstantKarmaUsedCount {
        get {
            if (_instantKarmaUsedCount == INT_NOT_INITIALIZED) {
                _instantKarmaUsedCount = PlayPrefs.GetInt (MPK_INSTANT_KARMA_USED_COUNT,INT_NOT_SAVED);
                if (_instantKarmaUsedCount == INT_NOT_SAVED) {
                    _instantKarmaUsedCount = 0;
                    PlayPrefs.SetInt (MPK_INSTANT_KARMA_USED_COUNT, _instantKarmaUsedCount);
                }
            }
            return _instantKarmaUsedCount;
        }
        set {
			if (value >= 0) {
				_instantKarmaUsedCount = value;
			PlayPrefs.SetInt (MPK_INSTANT_KARMA_USED_COUNT, _instantKarmaUsedCount);
			} else {
				Debug.LogError ("Invalid updation.");
        }
		}
    }

    public int SlotWinUsedCount {
        get {
            if (_slotWinUsedCount == INT_NOT_INITIALIZED) {
                _slotWinUsedCount = PlayPrefs.GetInt (MPK_WIN_SLOT_USED_COUNT,INT_NOT_SAVED);
                if (_slotWinUsedCount == INT_NOT_SAVED) {
                    _slotWinUsedCount = 0;
                    PlayPrefs.SetInt (MPK_WIN_SLOT_USED_COUNT, _slotWinUsedCount);
                }
            }
            return _slotWinUsedCount;
        }
        set {
			if (value >= 0) {
				_slotWinUsedCount = value;
			PlayPrefs.SetInt (MPK_WIN_SLOT_USED_COUNT, _slotWinUsedCount);
			} else {
				Debug.LogError ("Invalid updation.");
        }
		}
    }

    public int SpinWheelUsedCount {
        get {
            if (_spinWheelUsedCount == INT_NOT_INITIALIZED) {
                _spinWheelUsedCount = PlayPrefs.GetInt (MPK_SPIN_WHEEL_USED_COUNT,INT_NOT_SAVED);
                if (_spinWheelUsedCount == INT_NOT_SAVED) {
                    _spinWheelUsedCount = 0;
                    PlayPrefs.SetInt (MPK_SPIN_WHEEL_USED_COUNT, _spinWheelUsedCount);
                }
            }
            return _spinWheelUsedCount;
        }
        set {
			if (value >= 0) {
				_spinWheelUsedCount = value;
			PlayPrefs.SetInt (MPK_SPIN_WHEEL_USED_COUNT, _spinWheelUsedCount);
			} else {
				Debug.LogError ("Invalid updation.");
        }
		}
    }

    /// <summary>
    /// Seeds 4 free tries when nothing is saved and writes that back. The setter accepts 0 and
    /// above.
    /// </summary>
    public int InstantKarmaFreeTries {
        get {
            if (_instantKarmaFreeTries == INT_NOT_INITIALIZED) {
                _instantKarmaFreeTries = PlayPrefs.GetInt (MPK_INSTANT_KARMA_FREE_TRIES,INT_NOT_SAVED);
                if (_instantKarmaFreeTries == INT_NOT_SAVED) {
                    _instantKarmaFreeTries = 4;
                    PlayPrefs.SetInt (MPK_INSTANT_KARMA_FREE_TRIES, _instantKarmaFreeTries);
                }
            }
            return _instantKarmaFreeTries;
        }
        set {
			if (value >= 0) {
				_instantKarmaFreeTries = value;
			PlayPrefs.SetInt (MPK_INSTANT_KARMA_FREE_TRIES, _instantKarmaFreeTries);
			} else {
				Debug.LogError ("Invalid updation.");
			}
        }
    }

    /// <summary>
    /// Defaults to true when nothing is saved, but the default is not written back. The key stays
    /// absent until the setter runs.
    /// </summary>
    public bool IsOpeningQuestFirstTime {
        get {
            if (_openingQuestFirstTime == STRING_NOT_INITIALIZED) {
                _openingQuestFirstTime = PlayPrefs.GetString (MPK_OPENING_QUEST_FIRST_TIME, STRING_NOT_SAVED);
                if (_openingQuestFirstTime == STRING_NOT_SAVED) {
                    _openingQuestFirstTime = GetBoolString (true);
                }
            }
            return _openingQuestFirstTime == kStringTrue;
        }
        set {
            _openingQuestFirstTime = GetBoolString (value);
            PlayPrefs.SetString (MPK_OPENING_QUEST_FIRST_TIME, _openingQuestFirstTime);
        }
    }

    /// <summary>
    /// Defaults to false without writing back. The CandyWalls, CocaWind and MegaDozer flags below
    /// behave the same under their own keys.
    /// </summary>
    public bool InstantKarmaFreeTryGumBall {
        get {
            if (_karmaFreeTryGumBalls == STRING_NOT_INITIALIZED) {
                _karmaFreeTryGumBalls = PlayPrefs.GetString (MPK_KARMA_FREE_TRY_GUM_BALLS, STRING_NOT_SAVED);
                if (_karmaFreeTryGumBalls == STRING_NOT_SAVED) {
                    _karmaFreeTryGumBalls = GetBoolString (false);
                }
            }
            return _karmaFreeTryGumBalls == kStringTrue;
        }
        set {
            _karmaFreeTryGumBalls = GetBoolString (value);
            PlayPrefs.SetString (MPK_KARMA_FREE_TRY_GUM_BALLS, _karmaFreeTryGumBalls);
        }
    }

    public bool InstantKarmaFreeTryCandyWalls {
        get {
            if (_karmaFreeTryCandyWalls == STRING_NOT_INITIALIZED) {
                _karmaFreeTryCandyWalls = PlayPrefs.GetString (MPK_KARMA_FREE_TRY_CANDY_WALLS, STRING_NOT_SAVED);
                if (_karmaFreeTryCandyWalls == STRING_NOT_SAVED) {
                    _karmaFreeTryCandyWalls = GetBoolString (false);
                }
            }
            return _karmaFreeTryCandyWalls == kStringTrue;
        }
        set {
            _karmaFreeTryCandyWalls = GetBoolString (value);
            PlayPrefs.SetString (MPK_KARMA_FREE_TRY_CANDY_WALLS, _karmaFreeTryCandyWalls);
        }
    }

    public bool InstantKarmaFreeTryCocaWind {
        get {
            if (_karmaFreeTryCocaWind == STRING_NOT_INITIALIZED) {
                _karmaFreeTryCocaWind = PlayPrefs.GetString (MPK_KARMA_FREE_TRY_COCA_WIND, STRING_NOT_SAVED);
                if (_karmaFreeTryCocaWind == STRING_NOT_SAVED) {
                    _karmaFreeTryCocaWind = GetBoolString (false);
                }
            }
            return _karmaFreeTryCocaWind == kStringTrue;
        }
        set {
            _karmaFreeTryCocaWind = GetBoolString (value);
            PlayPrefs.SetString (MPK_KARMA_FREE_TRY_COCA_WIND, _karmaFreeTryCocaWind);
        }
    }

    public bool InstantKarmaFreeTryMegaDozer {
        get {
            if (_karmaFreeTryMegaDozer == STRING_NOT_INITIALIZED) {
                _karmaFreeTryMegaDozer = PlayPrefs.GetString (MPK_KARMA_FREE_TRY_MEGA_DOZER, STRING_NOT_SAVED);
                if (_karmaFreeTryMegaDozer == STRING_NOT_SAVED) {
                    _karmaFreeTryMegaDozer = GetBoolString (false);
                }
            }
            return _karmaFreeTryMegaDozer == kStringTrue;
        }
        set {
            _karmaFreeTryMegaDozer = GetBoolString (value);
            PlayPrefs.SetString (MPK_KARMA_FREE_TRY_MEGA_DOZER, _karmaFreeTryMegaDozer);
        }
    }
    #endregion

    #region LEVEL_XP
    /// <summary>
    /// Seeded from gPlayer.data.level. The setter stores any value, negatives included.
    /// </summary>
    public int Level {
        get {
            if (_level == INT_NOT_INITIALIZED) {
                _level = GetMPlayerPrimitiveSavedValue(MPK_LEVEL_COUNT);
            }
            return _level;
        }
        set {
            _level = value;
            PlayPrefs.SetInt(MPK_LEVEL_COUNT, _level);
        }
    }

    /// <summary>
    /// Seeded from gPlayer.data.xp. Like Level, the setter has no range check.
    /// </summary>
    public int XP {
        get {
            if (_xp == INT_NOT_INITIALIZED) {
                _xp = GetMPlayerPrimitiveSavedValue(MPK_XP_COUNT);
            }
            return _xp;
        }
        set {
            _xp = value;
            PlayPrefs.SetInt(MPK_XP_COUNT, _xp);
        }
    }
    #endregion

    #region COIN_SCORE
    /// <summary>
    /// Seeds from gPlayer.dataExt.coinScore. The setter stores any value.
    /// </summary>
    public int CoinScore {
        get {
            if (_coinScore == INT_NOT_INITIALIZED) {
                _coinScore = PlayPrefs.GetInt (MPK_COIN_SCORE, INT_NOT_SAVED);
                if (_coinScore == INT_NOT_SAVED) {
                    _coinScore = gPlayer.dataExt.coinScore;
                    PlayPrefs.SetInt (MPK_COIN_SCORE, _coinScore);
                }
            }
            return _coinScore;
        }
        set {
            _coinScore = value;
            PlayPrefs.SetInt (MPK_COIN_SCORE, _coinScore);
	}
    }
    #endregion

    #region CONSECTIVE_PLAY_DAYS
    /// <summary>
    /// Starts at 0 when nothing is saved, and that seed is written back.
    /// </summary>
    public int ConsectivePlayDays {
        get {
            if (_consectivePlayDays == INT_NOT_INITIALIZED) {
                _consectivePlayDays = PlayPrefs.GetInt (MPK_CONSECTIVE_PLAY_DAYS,INT_NOT_SAVED);
                if (_consectivePlayDays == INT_NOT_SAVED) {
                    _consectivePlayDays = 0;
                    PlayPrefs.SetInt (MPK_CONSECTIVE_PLAY_DAYS, _consectivePlayDays);
                }
            }
            return _consectivePlayDays;
        }
        set {
            // Values above 5 wrap to 1. For example, 6 stores 1, while 5 stores 5. Zero and
            // negative values are stored as given.
            if (value > 5) {
                value = 1;
            }
            _consectivePlayDays = value;
            PlayPrefs.SetInt (MPK_CONSECTIVE_PLAY_DAYS, _consectivePlayDays);
        }
    }
    #endregion
    #endregion

    #region STRING_METHODS

    #region SETTINGS
    /// <summary>
    /// Seeds from gPlayer.data.soundOn, converted by GetBoolString, and writes it back.
    /// </summary>
    public bool AfxSoundOn {
        get {
            if (_afxSoundOn == STRING_NOT_INITIALIZED) {
                _afxSoundOn = PlayPrefs.GetString(MPK_AFX_SOUND_ON, STRING_NOT_SAVED);
                if (_afxSoundOn == STRING_NOT_SAVED) {
                     _afxSoundOn = GetBoolString(gPlayer.data.soundOn);
                    PlayPrefs.SetString(MPK_AFX_SOUND_ON, _afxSoundOn);
                }
            }
            return _afxSoundOn == kStringTrue;
        }
        set {
            _afxSoundOn = GetBoolString(value);
            PlayPrefs.SetString(MPK_AFX_SOUND_ON, _afxSoundOn);
        }
    }

    /// <summary>
    /// Defaults to false and writes the default back on the first read.
    /// </summary>
    public bool ShouldShowEventRewardBtn {
        get
        {
            if (_shuoldShowEventAwardBtn == STRING_NOT_INITIALIZED)
            {
                _shuoldShowEventAwardBtn = PlayPrefs.GetString(MPK_SHOULD_SHOW_EVENT_BTN, STRING_NOT_SAVED);
                if (_shuoldShowEventAwardBtn == STRING_NOT_SAVED)
                {
                    _shuoldShowEventAwardBtn = GetBoolString(false);
                    PlayPrefs.SetString(MPK_SHOULD_SHOW_EVENT_BTN, _shuoldShowEventAwardBtn);
                }
            }
            return _shuoldShowEventAwardBtn == kStringTrue;
        }
        set
        {
            _shuoldShowEventAwardBtn = GetBoolString(value);
            PlayPrefs.SetString(MPK_SHOULD_SHOW_EVENT_BTN, _shuoldShowEventAwardBtn);
        }
    }

    public bool MusicSoundOn  {
        get {
            if (_musicSoundOn == STRING_NOT_INITIALIZED) {
               _musicSoundOn = PlayPrefs.GetString(MPK_MUSIC_SOUND_ON, STRING_NOT_SAVED);
                if (_musicSoundOn == STRING_NOT_SAVED) {
                    // The seed is gPlayer.dataExt.musicState's text taken as is, not passed
                    // through GetBoolString. It reads as on only when that text is exactly "true".
                    _musicSoundOn = gPlayer.dataExt.musicState;
                    PlayPrefs.SetString(MPK_MUSIC_SOUND_ON, _musicSoundOn);
                }
            }
            return _musicSoundOn == kStringTrue;
        }
        set {
            _musicSoundOn = GetBoolString(value);
            PlayPrefs.SetString(MPK_MUSIC_SOUND_ON, _musicSoundOn);
        }
    }

    /// <summary>
    /// Seeds from gPlayer.data.notificationsOn and writes it back.
    /// </summary>
    public bool NotificationsOn {
        get {
            if (_notificationsOn == STRING_NOT_INITIALIZED) {
                _notificationsOn = PlayPrefs.GetString(MPK_NOTIFICATIONS_ON, STRING_NOT_SAVED);
                if (_notificationsOn == STRING_NOT_SAVED) {
                    _notificationsOn = GetBoolString(gPlayer.data.notificationsOn);
                    PlayPrefs.SetString(MPK_NOTIFICATIONS_ON, _notificationsOn);
                }
            }
            return _notificationsOn == kStringTrue;
        }
        set {
            _notificationsOn = GetBoolString(value);
            PlayPrefs.SetString(MPK_NOTIFICATIONS_ON, _notificationsOn);
        }
    }

    /// <summary>
    /// Defaults to true and writes the default back on the first read.
    /// </summary>
    public bool VibrationOn {
        get {
            if (_vibrationOn == STRING_NOT_INITIALIZED) {
                _vibrationOn = PlayPrefs.GetString(MPK_VIBRATION_ON, STRING_NOT_SAVED);
                if (_vibrationOn == STRING_NOT_SAVED) {
                    _vibrationOn = GetBoolString(true);
                    PlayPrefs.SetString(MPK_VIBRATION_ON, _vibrationOn);
                }
            }
            return _vibrationOn == kStringTrue;
        }
        set {
            _vibrationOn = GetBoolString(value);
            PlayPrefs.SetString(MPK_VIBRATION_ON, _vibrationOn);
        }
    }
    #endregion

    #region IAP_PRODUCT_POPULATION
    /// <summary>
    /// The getter never reads the saved key. An unloaded cache becomes 0 and is returned. Every IAP
    /// count and price property below works the same way.
    /// </summary>
    public int IapCoinsCount {
        get {
            if (_iapCoinsCount == INT_NOT_INITIALIZED) {
                _iapCoinsCount = 0;
            }
            return _iapCoinsCount;
        }
        // Negative values are ignored silently. Other values are cached and saved under the IAP
        // key.
        set {
            if (value >= 0) {
                _iapCoinsCount = value;
                PlayPrefs.SetInt (MPK_IAP_COINS_COUNT, _iapCoinsCount);
            }
        }
    }

    public int IapCoinsPrice {
        get {
            if (_iapCoinsPrice == INT_NOT_INITIALIZED) {
                _iapCoinsPrice = 0;
            }
            return _iapCoinsPrice;
        }
        set {
            if (value >= 0) {
                _iapCoinsPrice = value;
                PlayPrefs.SetInt (MPK_IAP_COINS_PRICE, _iapCoinsPrice);
            }
        }
    }

    public int IapBucksPrice {
        get {
            if (_iapBucksPrice == INT_NOT_INITIALIZED) {
                _iapBucksPrice = 0;
            }
            return _iapBucksPrice;
        }
        set {
            if (value >= 0) {
                _iapBucksPrice = value;
                PlayPrefs.SetInt (MPK_IAP_BUCKS_PRICE, _iapBucksPrice);
            }
        }
    }

    public int IapBucksCount {
        get {
            if (_iapBucksCount == INT_NOT_INITIALIZED) {
                _iapBucksCount = 0;
            }
            return _iapBucksCount;
        }
        set {
            if (value >= 0) {
                _iapBucksCount = value;
                PlayPrefs.SetInt (MPK_IAP_BUCKS_COUNT, _iapBucksCount);
            }
        }
    }

    public int IapTokenCount {
        get {
            if (_iapSpinTokensCount == INT_NOT_INITIALIZED) {
                _iapSpinTokensCount = 0;
            }
            return _iapSpinTokensCount;
        }
        set {
            if (value >= 0) {
                _iapSpinTokensCount = value;
                PlayPrefs.SetInt (MPK_IAP_TOKENS_COUNT, _iapSpinTokensCount);
            }
        }
    }

    public int IapTokenPrice {
        get {
            if (_iapSpinTokensPrice == INT_NOT_INITIALIZED) {
                _iapSpinTokensPrice = 0;
            }
            return _iapSpinTokensPrice;
        }
        set {
            if (value >= 0) {
                _iapSpinTokensPrice = value;
                PlayPrefs.SetInt (MPK_IAP_TOKENS_PRICE, _iapSpinTokensPrice);
            }
        }
    }

    public int IapPotionsCount {
        get {
            if (_iapPotionsCount == INT_NOT_INITIALIZED) {
                _iapPotionsCount = 0;
            }
            return _iapPotionsCount;
        }
        set {
            if (value >= 0) {
                _iapPotionsCount = value;
                PlayPrefs.SetInt (MPK_IAP_POTIONS_COUNT, _iapPotionsCount);
                Debug.Log("Saving Pref");
            }
        }
    }

    public int IapPotionsPrice {
        get {
            if (_iapPotionsPrice == INT_NOT_INITIALIZED) {
                _iapPotionsPrice = 0;
            }
            return _iapPotionsPrice;
        }
        set {
            if (value >= 0) {
                _iapPotionsPrice = value;
                PlayPrefs.SetInt (MPK_IAP_POTIONS_PRICE, _iapPotionsPrice);
            }
        }
    }

    public int IapGoldbarsCount {
        get {
            if (_iapGoldBarsCount == INT_NOT_INITIALIZED) {
                _iapGoldBarsCount = 0;
            }
            return _iapGoldBarsCount;
        }
        set {
            if (value >= 0) {
                _iapGoldBarsCount = value;
                PlayPrefs.SetInt (MPK_IAP_GOLDBARS_COUNT, _iapGoldBarsCount);
            }
        }
    }

    public int IapGoldbarsPrice {
        get {
            if (_iapGoldBarsPrice == INT_NOT_INITIALIZED) {
                _iapGoldBarsPrice = 0;
            }
            return _iapGoldBarsPrice;
        }
        set {
            if (value >= 0) {
                _iapGoldBarsPrice = value;
                PlayPrefs.SetInt (MPK_IAP_GOLDBARS_PRICE, _iapGoldBarsPrice);
            }
        }
    }
	#endregion

        /// <summary>
        /// Reads an int with INT_NOT_SAVED as the default. On a miss it picks the seed by key and
        /// writes it back, so later reads find it. For example, a first Dollars read with no key
        /// and gPlayer.data.dollars at 250 stores and returns 250.
        /// </summary>
        private int GetMPlayerPrimitiveSavedValue(string prefKey) {
        //This method obsulated saving data to master prefs internally presisting data std primitives.
        //Prefs will be populated on first tut only once per lifetime. That means if this proeprty contains this prefKey, this method will be ...
        //called only when the game is installed newly. So we will prepopulate with the default data from dlass and save to primitive prefs.
        int savedValue = PlayPrefs.GetInt(prefKey, INT_NOT_SAVED);
        if (savedValue == INT_NOT_SAVED) {
            // The case labels must match the exact constants the callers pass. Dollars, Coins,
            // SpinTokens, Level, XP and Diamonds are the callers.
            switch (prefKey) {
                case MPK_DOLLARS_COUNT:
                    savedValue = gPlayer.data.dollars;
                    break;
                case MPK_COINS_COUNT:
                    savedValue = gPlayer.data.coins;
                    break;
                case MPK_SPIN_TOKEN_COUNT:
                    savedValue = gPlayer.data.spinTokens;
                    break;
                case MPK_LEVEL_COUNT:
                    savedValue = gPlayer.data.level;
                    break;
                case MPK_XP_COUNT:
                    savedValue = gPlayer.data.xp;
                    break;
                case MPK_DIAMONDS_COUNT:
                    savedValue = INT_NON_TOTURIAL_SHOWN;
                    break;
                // For a key not listed here, savedValue is still the not-saved marker, and that marker is
                // what gets saved and returned.
                default:
                    Debug.LogError("Error! Given key is not handled in GetMPlayerPrimitiveSavedValue() yet.");
                    break;
            }
            PlayPrefs.SetInt(prefKey, savedValue);
        }
        return savedValue;
    }
	#endregion

	#region FLOAT_METHODS

	#region NOTIFICATION
	/// <summary>
	/// With no saved data, a new mNotificationInfo is created and saved. Otherwise the saved JSON
	/// is deserialized once into the cache.
	/// </summary>
	public mNotificationInfo NotificationInfo
    {
        get {
            if (_notificationInfo == null)
            {
                string notificationDataJsonString = PlayPrefs.GetString(MPK_NOTIFICATION_DATA, kStringNotFound);
                if (notificationDataJsonString == kStringNotFound) {
                    _notificationInfo = new mNotificationInfo();
                    SaveNotificationData();
                } else {
                    _notificationInfo = JsonConvert.DeserializeObject<mNotificationInfo>(notificationDataJsonString);
                }
            }
            return _notificationInfo;
        }
        // The assigned object itself becomes the cache. Later changes to it persist only on the
        // next set.
        set {
            _notificationInfo = value;
            SaveNotificationData();
        }
    }

    private void SaveNotificationData() {
        string jsonString = JsonConvert.SerializeObject(_notificationInfo);
        PlayPrefs.SetString(MPK_NOTIFICATION_DATA, jsonString);
    }
    #endregion

    #region LOGIN_DAILOG_SHOWN_TIME
    /// <summary>
    /// Seeds from gPlayer.dataExt.loginDailogShownTime and writes it back. The sentinel checks are
    /// exact float comparisons against -1 and -2.
    /// </summary>
    public float LoginDailogShownTime {
        get {
            if (_loginDailogShownTime == FLOAT_NOT_INITIALIZED) {
                _loginDailogShownTime = PlayPrefs.GetFloat(MPK_LOGIN_DIALOG_SHOWN_TIME, FLOAT_NOT_SAVED);
                if (_loginDailogShownTime == FLOAT_NOT_SAVED) {
                    _loginDailogShownTime = gPlayer.dataExt.loginDailogShownTime;
                    PlayPrefs.SetFloat(MPK_LOGIN_DIALOG_SHOWN_TIME, _loginDailogShownTime);
                }
            }
            return _loginDailogShownTime;
        }
        set {
            _loginDailogShownTime = value;
            PlayPrefs.SetFloat(MPK_LOGIN_DIALOG_SHOWN_TIME, _loginDailogShownTime);
        }
    }
    #endregion

    #region LOGIN_DAILOG_CANCELED
    /// <summary>
    /// Seeds from gPlayer.dataExt.loginDailogCanceled. The setter stores any value.
    /// </summary>
    public int LoginDailogCanceled {
        get {
            if (_loginDailogCanceled == INT_NOT_INITIALIZED) {
                _loginDailogCanceled = PlayPrefs.GetInt(MPK_LOGIN_DIALOG_CANCELED, INT_NOT_SAVED);
                if (_loginDailogCanceled == INT_NOT_SAVED) {
                    _loginDailogCanceled = gPlayer.dataExt.loginDailogCanceled;
                    PlayPrefs.SetInt(MPK_LOGIN_DIALOG_CANCELED, _loginDailogCanceled);
                }
            }
            return _loginDailogCanceled;
        }
        set {
            _loginDailogCanceled = value;
            PlayPrefs.SetInt(MPK_LOGIN_DIALOG_CANCELED, _loginDailogCanceled);
        }
    }
	#endregion
	#endregion

    #region TABLE_ID
    /// <summary>
    /// Seeds ConstantInfo.PRIZE_CABINET_VODOO_TABLE when nothing is saved.
    /// CopyTableItemsToPrefsData and the HUD helpers compare this value with
    /// ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE.
    /// </summary>
    public int TableId {
        get {
            if (_tableId == INT_NOT_INITIALIZED) {
                _tableId = PlayPrefs.GetInt (MPK_TABLE_ID, INT_NOT_SAVED);
                if (_tableId == INT_NOT_SAVED) {
                    _tableId = ConstantInfo.PRIZE_CABINET_VODOO_TABLE;
                    PlayPrefs.SetInt (MPK_TABLE_ID, _tableId);
                }
            }
            return _tableId;
        }
        // No validation is done. SaveTableItems later stores items only for ids 0 and 1.
        set {
            _tableId = value;
            PlayPrefs.SetInt (MPK_TABLE_ID, _tableId);
        }
    }
    #endregion

    #region PRIZE_DROPPER_COINS
    /// <summary>
    /// Seeds from gPlayer.dataExt.prizeDropperCoins and writes it back.
    /// </summary>
    public int PrizeDropperCoins {
        get {
            if (_prizeDropperCoins == INT_NOT_INITIALIZED) {
                _prizeDropperCoins = PlayPrefs.GetInt (MPK_PRIZE_DROPPER_COINS, INT_NOT_SAVED);
                if (_prizeDropperCoins == INT_NOT_SAVED) {
                    _prizeDropperCoins = gPlayer.dataExt.prizeDropperCoins;
                    PlayPrefs.SetInt (MPK_PRIZE_DROPPER_COINS, _prizeDropperCoins);
                }
            }
            return _prizeDropperCoins;
        }
        set {
            _prizeDropperCoins = value;
            PlayPrefs.SetInt (MPK_PRIZE_DROPPER_COINS, _prizeDropperCoins);
        }
    }
    #endregion

    #region TOTAL_PRIZES_OCEAN_TABLE
    /// <summary>
    /// Seeds from gPlayer.dataExt.totalPrizesForOceanTable and writes it back.
    /// </summary>
    public int TotalPrizesOceanTable {
        get {
            if (_totalPrizesOceanTable == INT_NOT_INITIALIZED) {
                _totalPrizesOceanTable = PlayPrefs.GetInt (MPK_TOTAL_PRIZES_OCEAN_TABLE, INT_NOT_SAVED);
                if (_totalPrizesOceanTable == INT_NOT_SAVED) {
                    _totalPrizesOceanTable = gPlayer.dataExt.totalPrizesForOceanTable;
                    PlayPrefs.SetInt (MPK_TOTAL_PRIZES_OCEAN_TABLE, _totalPrizesOceanTable);
                }
            }
            return _totalPrizesOceanTable;
        }
        set {
            _totalPrizesOceanTable = value;
            PlayPrefs.SetInt (MPK_TOTAL_PRIZES_OCEAN_TABLE, _totalPrizesOceanTable);
        }
    }
    #endregion

    #region USER_FB_ID
    /// <summary>
    /// SetStateFromServerJson compares this value with the server's id before applying any state,
    /// so it decides whether a sync runs at all.
    /// </summary>
    public string UserFbId {
        get {
            if (_userFbId == STRING_NOT_INITIALIZED) {
                _userFbId = PlayPrefs.GetString(MPK_USER_FB_ID, STRING_NOT_SAVED);
                if (_userFbId == STRING_NOT_SAVED) {
                    //Note :: when player is guest the emprt fb Id will be saved here.
                    _userFbId = string.Empty; 
                    PlayPrefs.SetString(MPK_USER_FB_ID, _userFbId);
                }
            }
            return _userFbId;
        }
        set {
			// Logs the previous id before it is replaced.
			Debug.Log ("_userFbId: " + _userFbId);
            _userFbId = value;
            PlayPrefs.SetString(MPK_USER_FB_ID, _userFbId);
        }
    }
    #endregion

    #region APP_REVIEWED
    /// <summary>
    /// Seeds from gPlayer.dataExt.appReviewed and writes it back.
    /// </summary>
    public string AppReviewed {
        get {
            if (_appReviewed == STRING_NOT_INITIALIZED) {
                _appReviewed = PlayPrefs.GetString(MPK_APP_REVIEWED, STRING_NOT_SAVED);
                if (_appReviewed == STRING_NOT_SAVED) {
                    _appReviewed = gPlayer.dataExt.appReviewed;
                    PlayPrefs.SetString(MPK_APP_REVIEWED, _appReviewed);
                }
            }
            return _appReviewed;
        }
        set {
            // Writes only when the text changes, so repeating the same value causes no prefs
            // write.
            if (value != _appReviewed) {
                _appReviewed = value;
                PlayPrefs.SetString(MPK_APP_REVIEWED, _appReviewed);
            }
        }
    }

    /// <summary>
    /// True only when the stored text equals kAppReviewed exactly.
    /// </summary>
    public bool IsReviewDialogAccepted() {
        return AppReviewed == kAppReviewed;
    }

    /// <summary>
    /// Goes through the setter, so nothing is written if the value is already kAppReviewed.
    /// </summary>
    public void SetReviewDialogAccepted() {
        AppReviewed =kAppReviewed;
    }
    #endregion

    #region PAID_USER_EVENT_SENT
    /// <summary>
    /// Seeds from gPlayer.dataExt.paidUserEventSent through GetBoolString and writes it back.
    /// </summary>
    public bool PaidUserEventSent {
        get {
            if (_paidUserEventSent == STRING_NOT_INITIALIZED) {
                _paidUserEventSent = PlayPrefs.GetString(MPK_PAID_USER_EVENT_SENT, STRING_NOT_SAVED);
                if (_paidUserEventSent == STRING_NOT_SAVED) {
                    _paidUserEventSent = GetBoolString(gPlayer.dataExt.paidUserEventSent);
                    PlayPrefs.SetString(MPK_PAID_USER_EVENT_SENT, _paidUserEventSent);
                }
            }
            return _paidUserEventSent == kStringTrue;
        }
        set {
            _paidUserEventSent = GetBoolString(value);
            PlayPrefs.SetString(MPK_PAID_USER_EVENT_SENT, _paidUserEventSent);
        }
    }
    #endregion

    #region TABLES_SELECTED_KARMA_TYPES
    /// <summary>
    /// An absent or empty saved string seeds a two-element array from the first two entries of
    /// gPlayer.dataExt2.karmaTypes and saves it. Otherwise the saved JSON is parsed with
    /// DeserialiseToIntArray.
    /// </summary>
    public int[] TablesSelectedkarmaTypes {
        get {
            if (_tablesSelectedkarmaTypes == null) {
                //If prefs are not set
                string jsonTypes = PlayPrefs.GetString(MPK_TABLES_SELECTED_KARMA_TYPES, string.Empty);
                if (string.IsNullOrEmpty(jsonTypes)) {
                    _tablesSelectedkarmaTypes = new int[2];
                    _tablesSelectedkarmaTypes[0] = gPlayer.dataExt2.karmaTypes[0];
                    _tablesSelectedkarmaTypes[1] = gPlayer.dataExt2.karmaTypes[1];
                    SaveTablesSelectedKarmaTypes();
                } else {
                    _tablesSelectedkarmaTypes = DeserialiseToIntArray(jsonTypes);

                }
            }
            return _tablesSelectedkarmaTypes;
        }
        // The caller's array itself is cached. Later element changes persist only on the next set.
        set {
            _tablesSelectedkarmaTypes = value;
            SaveTablesSelectedKarmaTypes();
        }
    }

    /// <summary>
    /// Serializes the cached array with Newtonsoft. The getter reads it back with fastJSON.
    /// </summary>
    private void SaveTablesSelectedKarmaTypes() {
        string jsonTypes = JsonConvert.SerializeObject(_tablesSelectedkarmaTypes);
        PlayPrefs.SetString(MPK_TABLES_SELECTED_KARMA_TYPES, jsonTypes);
    }
    #endregion

    #region TABLES_SELECTED_KARMA_FILLS
    /// <summary>
    /// Mirrors TablesSelectedkarmaTypes for floats, seeded from the first two entries of
    /// gPlayer.dataExt2.karmaFills.
    /// </summary>
    public float[] TablesSelectedkarmaFills {
        get {
            if (_tablesSelectedkarmaFills == null) {
                string jsonFills = PlayPrefs.GetString(MPK_TABLES_SELECTED_KARMA_FILLS, string.Empty);
                if (string.IsNullOrEmpty(jsonFills)) {
                    _tablesSelectedkarmaFills = new float[2];
                    _tablesSelectedkarmaFills[0] = gPlayer.dataExt2.karmaFills[0];
                    _tablesSelectedkarmaFills[1] = gPlayer.dataExt2.karmaFills[1];
                    SaveTablesSelectedKarmaFills();
                } else {
                    _tablesSelectedkarmaFills = DeserialiseToFloatArray(jsonFills);
                }
            }
            return _tablesSelectedkarmaFills;
        }
        set {
            _tablesSelectedkarmaFills = value;
            SaveTablesSelectedKarmaFills();
        }
    }

    /// <summary>
    /// Serializes the float array as a JSON array. DeserialiseToFloatArray reads that text back.
    /// </summary>
    private void SaveTablesSelectedKarmaFills() {
        string jsonString = JsonConvert.SerializeObject(_tablesSelectedkarmaFills);
        PlayPrefs.SetString(MPK_TABLES_SELECTED_KARMA_FILLS, jsonString);
    }
    #endregion



    #region USER_LIKED_FB
    /// <summary>
    /// Seeds from gPlayer.dataExt2.userLikedUsOnFb through GetBoolString and writes it back.
    /// </summary>
    public bool UserLikedUsOnFb {
        get {
            if (_userLikedUsOnFb == STRING_NOT_INITIALIZED) {
                _userLikedUsOnFb = PlayPrefs.GetString (MPK_USER_LIKED_US_FB, STRING_NOT_SAVED);
                if (_userLikedUsOnFb == STRING_NOT_SAVED) {
                    //cz for a fb player new value must be assigned
                    _userLikedUsOnFb = GetBoolString(gPlayer.dataExt2.userLikedUsOnFb);
                    PlayPrefs.SetString (MPK_USER_LIKED_US_FB, _userLikedUsOnFb);
                }
            }
            return _userLikedUsOnFb == kStringTrue;
        }
        set {
            _userLikedUsOnFb = GetBoolString(value);
            PlayPrefs.SetString (MPK_USER_LIKED_US_FB, _userLikedUsOnFb);
        }
    }
    #endregion

    #region OLD_USER_DEVICE_TOKEN
    /// <summary>
    /// Loads once with kDeviceTokenDefault as the fallback. Nothing is written until the setter
    /// runs.
    /// </summary>
    public string OldUserDeviceToken {
        get {
            if (_oldUserDeviceToken == STRING_NOT_INITIALIZED) {
                _oldUserDeviceToken = PlayPrefs.GetString (MPK_OLD_USER_DEVICE_TOKEN, kDeviceTokenDefault);
            }
            return _oldUserDeviceToken;
        }
        set {
            _oldUserDeviceToken = value;
            PlayPrefs.SetString (MPK_OLD_USER_DEVICE_TOKEN, _oldUserDeviceToken);
        }
    }
    #endregion

    #region NEXT_PRIZE
    /// <summary>
    /// With no saved key, an empty dictionary is created and saved, so GetNextPrize and
    /// SetNextPrize always index a loaded dictionary.
    /// </summary>
    private Dictionary<int, mNextPrize> NextPrizes {
        get {
            if (_nextPrizes == null) {
                string nextPrizeString = PlayPrefs.GetString (MPK_NEXT_PRIZES, STRING_NOT_SAVED);
                if (nextPrizeString == STRING_NOT_SAVED) {
                    _nextPrizes = new Dictionary<int, mNextPrize> ();
                    SaveNextPrizes ();
                } else {
                    _nextPrizes = JsonConvert.DeserializeObject<Dictionary<int, mNextPrize>> (nextPrizeString);
                }
            }
            return _nextPrizes;
        }
        set {
            _nextPrizes = value;
            SaveNextPrizes ();
        }
    }

    /// <summary>
    /// Returns null for a table with no next-prize entry.
    /// </summary>
    public mNextPrize GetNextPrize(int tableId) {
        if (NextPrizes.ContainsKey (tableId))
            return NextPrizes [tableId];
        return null;
    }

    /// <summary>
    /// The indexer adds a new entry or replaces an existing one. Reading NextPrizes loads the cache
    /// first, so the save below serializes the updated dictionary.
    /// </summary>
    public void SetNextPrize(int tableId,mNextPrize prize) {
        NextPrizes [tableId] = prize;
        SaveNextPrizes();
    }

    /// <summary>
    /// Serializes the cache as it is. SetStateFromServerJson and SetNextPrize both rely on this to
    /// persist.
    /// </summary>
    private void SaveNextPrizes() {
        string nextPrizeString = JsonConvert.SerializeObject(_nextPrizes);
        PlayPrefs.SetString(MPK_NEXT_PRIZES, nextPrizeString);
    }
    #endregion

    #region TUTORIAL_INFO
    /// <summary>
    /// Starts at 0 when nothing is saved, and that seed is written back.
    /// </summary>
    public int TutorialInfo {
        get {
            if (_tutorialInfo == INT_NOT_INITIALIZED) {
                _tutorialInfo = PlayPrefs.GetInt (MPK_TUTORIAL_INFO, INT_NOT_SAVED);
                if (_tutorialInfo == INT_NOT_SAVED) {
                    _tutorialInfo = 0;
                    PlayPrefs.SetInt (MPK_TUTORIAL_INFO, _tutorialInfo);
                }
            }
            return _tutorialInfo;
        }
        set {
            // Assigning the value already cached logs an error and skips the write. A server sync
            // that repeats the current value therefore logs once.
            if (_tutorialInfo != value) {
                _tutorialInfo = value;
                PlayPrefs.SetInt (MPK_TUTORIAL_INFO, _tutorialInfo);
            } else {
                Debug.LogError ("Invalid assignment.");
            }
        }
    }
    #endregion

    #region HUD
    /// <summary>
    /// The carnival table reads the ocean flag. Every other table id reads the jungle flag.
    /// </summary>
    public bool GetHudPrizeVisible(int tableId) {
        if (tableId == ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE)
            return Instance.OceanHudPrizeVisible;
        else
            return Instance.JungleHudPrizeVisible;
    }

    /// <summary>
    /// Uses the same carnival-or-other split as GetHudPrizeVisible, so a set and a later get always
    /// meet the same flag.
    /// </summary>
    public void SetHudPrizeVisible(int tableId,bool visible) {
        if (tableId == ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE)
            Instance.OceanHudPrizeVisible = visible;
        else
            Instance.JungleHudPrizeVisible = visible;
    }

    /// <summary>
    /// The read default is "false" rather than a not-saved marker, so a missing key and a saved
    /// "false" look alike.
    /// </summary>
    private bool OceanHudPrizeVisible {
        get {
            if (_oceanHudPrizeVisible == STRING_NOT_INITIALIZED) {
                string falseBoolString = GetBoolString(false);
                _oceanHudPrizeVisible = PlayPrefs.GetString (MPK_OCEAN_HUD_PRIZE_VISIBLE, falseBoolString);
                // This branch runs both when the key is absent and when it already holds "false";
                // either way "false" is written. A saved "true" skips the write.
                if (_oceanHudPrizeVisible == falseBoolString) {
                    PlayPrefs.SetString (MPK_OCEAN_HUD_PRIZE_VISIBLE, _oceanHudPrizeVisible);
                }
            }
            return _oceanHudPrizeVisible == kStringTrue;
        }
        set {
            _oceanHudPrizeVisible = GetBoolString (value);
            PlayPrefs.SetString (MPK_OCEAN_HUD_PRIZE_VISIBLE, _oceanHudPrizeVisible);
        }
    }

    /// <summary>
    /// Jungle counterpart of OceanHudPrizeVisible, with the same default and write-back.
    /// </summary>
    private bool JungleHudPrizeVisible {
        get {
            if (_jungleHudPrizeVisible == STRING_NOT_INITIALIZED) {
                string falseBoolString = GetBoolString(false);
                _jungleHudPrizeVisible = PlayPrefs.GetString (MPK_JUNGLE_HUD_PRIZE_VISIBLE, falseBoolString);
                if (_jungleHudPrizeVisible == falseBoolString) {
                    PlayPrefs.SetString (MPK_JUNGLE_HUD_PRIZE_VISIBLE, _jungleHudPrizeVisible);
                }
            }
            return _jungleHudPrizeVisible == kStringTrue;
        }
        set {
            _jungleHudPrizeVisible = GetBoolString (value);
            PlayPrefs.SetString (MPK_JUNGLE_HUD_PRIZE_VISIBLE, _jungleHudPrizeVisible);
        }
    }
    #endregion

    #region LAST_TIME_PLAYED_TIME_STAMP
    /// <summary>
    /// Stores the moment as an int from cUtils.ConvertFromTimeToUnix. A missing key seeds the
    /// current time and saves it.
    /// </summary>
    public DateTime NextAwardTimeStamp {
        //Note:: This method always deals with the next time bonus.
        get {
            if (_lastTimePlayedTimeStamp == INT_NOT_INITIALIZED) {
                _lastTimePlayedTimeStamp = PlayPrefs.GetInt(MPK_LAST_TIME_PLAYED_TIME_STAMP, INT_NOT_SAVED);
                if (_lastTimePlayedTimeStamp == INT_NOT_SAVED) {
                    _lastTimePlayedTimeStamp = cUtils.ConvertFromTimeToUnix(DateTime.Now);
                    PlayPrefs.SetInt(MPK_LAST_TIME_PLAYED_TIME_STAMP, _lastTimePlayedTimeStamp);
                }
            }
            // The getter converts back on every call, so each read builds a new DateTime from the
            // cached int.
            return cUtils.ConvertFromUnixToTime(_lastTimePlayedTimeStamp);
        }
        set {
            //Note :: This property will be obsulated as we are using timestamp only to award time bonus in server.
            //Note:: Time stamp is not compared with game only. time stamp is compared with the backend also. So this should have the time stamp saved locally.
            _lastTimePlayedTimeStamp = cUtils.ConvertFromTimeToUnix(value);
            PlayPrefs.SetInt(MPK_LAST_TIME_PLAYED_TIME_STAMP,_lastTimePlayedTimeStamp);
        }
    }
	#endregion

	#region IS_TUTORIAL_COMPLETED
	/// <summary>
	/// Defaults to false without writing back. The key appears only once the setter runs.
	/// </summary>
	public bool IsTutorialCompleted {
        get {
            if (_isTutorialCompleted == STRING_NOT_INITIALIZED) {
                _isTutorialCompleted = PlayPrefs.GetString(MPK_IS_TUTORIAL_COMPLETED, STRING_NOT_SAVED);
                if (_isTutorialCompleted == STRING_NOT_SAVED) {
                    _isTutorialCompleted = GetBoolString(false);
                }
            }
            return _isTutorialCompleted == kStringTrue;
        }
        set {
            _isTutorialCompleted = GetBoolString(value);
            PlayPrefs.SetString(MPK_IS_TUTORIAL_COMPLETED, _isTutorialCompleted);
        }
    }
	#endregion

	#region HELPER_METHODS
    /// <summary>
    /// Logs the code and text locally, appends Unity's current stack trace when asked, and then
    /// sends the result through Singleton&lt;cServerController&gt;.Instance.SendBadData.
    /// </summary>
    private void SendErrorLog(gConstants.ErrorCodes errorCode, string log, bool appendStackTrace) {
		Debug.LogError ("errorCode:" + errorCode + ", Discription:" + log);
        if (appendStackTrace) {
            log = log + "\n STACK::: " + UnityEngine.StackTraceUtility.ExtractStackTrace();
        }
        // The local Debug.LogError above has already run without the stack trace. Only the server
        // copy carries it.
        Singleton<cServerController>.Instance.SendBadData(errorCode,log);
	}

    /// <summary>
    /// Every bool property persists through this method, so stored bools are only ever "true" or
    /// "false".
    /// </summary>
    private string GetBoolString(bool val) {
		//Note:: To format bool strings in common.
        return val ? kStringTrue : kStringFalse;
    }
	#endregion

	#region OBSULATED_METHODS
	public void SaveNonAwardedIAPS()
	{
	}

	#region _PREVIOUS CODE
	/// <summary>
	/// Loads once when a saved list exists. With no saved key it keeps returning null and seeds
	/// nothing.
	/// </summary>
	public IList<int> AdNetworkProritiesSaved{
		get {
			if (_adNetworkProritiesSaved == null)
			{
				string jsonAdNetworkPriorities = PlayPrefs.GetString(MPK_ADNETWORK_PRIORITIES_SAVED, STRING_NOT_SAVED);
				if (jsonAdNetworkPriorities != STRING_NOT_SAVED)
				{
					_adNetworkProritiesSaved = JsonConvert.DeserializeObject<IList<int>>(jsonAdNetworkPriorities);
				}
			}
			return _adNetworkProritiesSaved;
		}
		set
		{
			_adNetworkProritiesSaved = value;
			string listJsonString = JsonConvert.SerializeObject(_adNetworkProritiesSaved);
			PlayPrefs.SetString(MPK_ADNETWORK_PRIORITIES_SAVED, listJsonString);
		}
	}
	#endregion

	#region HELPER_METHODS_NEW
	/// <summary>
	/// Parses with fastJSON and converts each element's text with int.Parse. For example, "[3,5]"
	/// gives {3, 5}. If the text is not a JSON array, the cast gives null and ToArray throws.
	/// </summary>
	private int[] DeserialiseToIntArray(string jsonArray) {
		//Note:: To convert json array string from prefs to int[].
		List<object>  values = JSON.Instance.Parse(jsonArray) as List<object>;
		// Copies the parsed list into an array so the result can be sized before the conversion
		// loop.
		object[] items = values.ToArray ();
		int[] result = new int[items.Length];

		for (int i = 0; i < items.Length; i++) {
			result [i] = int.Parse (items [i].ToString ());
		}
		return result;
	}

	/// <summary>
	/// Float version of DeserialiseToIntArray. Each element's text goes through float.Parse under
	/// the current culture. For example, "[0.5,1]" gives {0.5f, 1f} where '.' is the decimal
	/// separator.
	/// </summary>
	private float[] DeserialiseToFloatArray(string jsonArray) {
		//Note:: To convert json array string from prefs to float[].
		List<object>  values = JSON.Instance.Parse(jsonArray) as List<object>;
		object[] items = values.ToArray ();
		float[] result = new float[items.Length];

		for (int i = 0; i < items.Length; i++) {
			result [i] = float.Parse (items [i].ToString ());
		}
		return result;
	}
	#endregion
	#endregion

}
