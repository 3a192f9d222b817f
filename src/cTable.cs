using UnityEngine;

/// <summary>
/// The karma powers running on the table. A timed power runs from its start for the seconds that
/// its karma lab level gives (cData.GetKarmaUpgradeValue); gSimulation's Tick ends it (its props
/// are removed) and then lets queued HUD dialogs open. A power that is already running is not started again. The pigmy ambush runs until
/// PigmeUmbrella has fired its umbrellas (and coins). Pushing powers (dozers, quakes, tornado,
/// spirit call) make the table push harder (GetPushFactor).
/// </summary>
public static class cTable {

	public static bool pigmyAmbush = false;
	public static bool isOceanTableEventReward = false;
	public static bool isJungleTableEventReward = false;

	// Time.time at which each timed power ends; a past time means it is off.
	private static float shieldEnd = -1f;
	private static float quakeEnd = -1f;
	private static float megaDozerEnd = -1f;
	private static float cannonEnd = -1f;
	private static float tornadoEnd = -1f;
	private static float portalEnd = -1f;
	private static float fenceEnd = -1f;
	private static float monkeyMegaDozerEnd = -1f;
	private static float coinQuakeEgyptEnd = -1f;
	private static float spiritCallEnd = -1f;

	private static GameObject fence = null;
	private static GameObject monkey = null;
	private static bool timedPowerWasOn = false;

	/// <summary>
	/// Every power starts off. The pigmies get their object; PigmeUmbrella fires from its
	/// FixedUpdate.
	/// </summary>
	public static void Initialize() {
		shieldEnd = quakeEnd = megaDozerEnd = cannonEnd = tornadoEnd = portalEnd = -1f;
		fenceEnd = monkeyMegaDozerEnd = coinQuakeEgyptEnd = spiritCallEnd = -1f;
		fence = null;
		monkey = null;
		timedPowerWasOn = false;
		pigmyAmbush = false;
		isOceanTableEventReward = false;
		isJungleTableEventReward = false;
		PigmeUmbrella.umbrellaRemaining = 0;
		PigmeUmbrella.coinsLeft = 0;
		new GameObject("PigmyAmbush").AddComponent<PigmeUmbrella>();
	}

	public static bool IsOceanTable() {
		return cMasterPrefs.Instance.TableId == ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE;
	}

	public static bool IsJungleTable() {
		return cMasterPrefs.Instance.TableId == ConstantInfo.PRIZE_CABINET_VODOO_TABLE;
	}

	#region POWERS
	public static void DoPigme() {
		if (isPigmyAmbushActive()) {
			return;
		}
		pigmyAmbush = true;
		PigmeUmbrella.ActivatePigmeUmbrella();
		PigmeUmbrella.launchPigmeUmbrella();
	}

	public static void DeactivePigme() {
		PigmeUmbrella.umbrellaRemaining = 0;
		PigmeUmbrella.coinsLeft = 0;
		PigmeUmbrella.DeActivatePigme();
	}

	/// <summary>
	/// Candy walls slide in on both sides of the table.
	/// </summary>
	public static void DoFence() {
		if (isJungleFenceActive()) {
			return;
		}
		fenceEnd = Time.time + cData.GetKarmaUpgradeValue(KarmaType.CandyWalls);
		fence = new GameObject("JungleFence");
		AddWall("wallLeft", -4f, 2f, -2.5f);
		AddWall("wallRight", 4f, -2f, 2.5f);
	}

	private static void AddWall(string name, float startX, float xSpeed, float targetX) {
		GameObject wall = new GameObject(name);
		wall.transform.parent = fence.transform;
		wall.transform.position = new Vector3(startX, 0f, 1f);
		ShieldWallMove move = wall.AddComponent<ShieldWallMove>();
		move.xSpeed = xSpeed;
		move.targetX = targetX;
	}

	/// <summary>
	/// The angry monkey walks up behind the table and throws coconuts at the coins.
	/// </summary>
	public static void ActivateAngryMonkeyMegaDozer() {
		if (isMonkeyMegaDozerActive()) {
			return;
		}
		monkeyMegaDozerEnd = Time.time + cData.GetKarmaUpgradeValue(KarmaType.MonkeyMegaDozer);
		monkey = new GameObject("AngryMonkey");
		monkey.transform.position = new Vector3(0f, 0f, 4f);
		GameObject spawnSource = NewChild(monkey, "spawnSource", new Vector3(0f, 1f, 4f));
		GameObject targetSource = NewChild(monkey, "targetSource", new Vector3(0f, 0f, 2f));
		GameObject coconutRef = NewChild(monkey, "coconutRef", new Vector3(0f, 1f, 4f));
		monkey.AddComponent<Animator>();
		MonkeyCoconutAnimation animation = monkey.AddComponent<MonkeyCoconutAnimation>();
		animation.zSpeed = 1f;
		animation.targetZ = 5f;
		animation.yRotationSpeed = 5f;
		animation.spawnSource = spawnSource;
		animation.targetSource = targetSource;
		animation.coconutRef = coconutRef;
	}

	private static GameObject NewChild(GameObject parent, string name, Vector3 position) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.position = position;
		return child;
	}

	public static void DoCoinQuakeEgypt() {
		if (isCoinQuakeEgyptOn()) {
			return;
		}
		coinQuakeEgyptEnd = Time.time + cData.GetKarmaUpgradeValue(KarmaType.CoinQuake);
	}

	public static void DoSpirt() {
		if (isSpiritCallActive()) {
			return;
		}
		spiritCallEnd = Time.time + cData.GetKarmaUpgradeValue(KarmaType.Cocaine);
	}
	#endregion

	#region STATE
	public static bool isShieldActive() { return Time.time < shieldEnd; }
	public static bool isQuakeOn() { return Time.time < quakeEnd; }
	public static bool isMegaDozerActive() { return Time.time < megaDozerEnd; }
	public static bool isCannonActive() { return Time.time < cannonEnd; }
	public static bool isTornadoActive() { return Time.time < tornadoEnd; }
	public static bool isPortalActive() { return Time.time < portalEnd; }
	public static bool isJungleFenceActive() { return Time.time < fenceEnd; }
	public static bool isMonkeyMegaDozerActive() { return Time.time < monkeyMegaDozerEnd; }
	public static bool isCoinQuakeEgyptOn() { return Time.time < coinQuakeEgyptEnd; }
	public static bool isSpiritCallActive() { return Time.time < spiritCallEnd; }

	// The pigmies' flag drops before their last umbrella has flown, so the umbrellas left count too.
	public static bool isPigmyAmbushActive() {
		return pigmyAmbush || PigmeUmbrella.umbrellaRemaining > 0;
	}

	/// <summary>
	/// How much harder than usual the table pushes its coins: one more for a dozer, a quake and a
	/// wind each.
	/// </summary>
	public static float GetPushFactor() {
		float factor = 1f;
		if (isMegaDozerActive() || isMonkeyMegaDozerActive()) {
			factor += 1f;
		}
		if (isQuakeOn() || isCoinQuakeEgyptOn()) {
			factor += 1f;
		}
		if (isTornadoActive() || isSpiritCallActive()) {
			factor += 1f;
		}
		return factor;
	}
	#endregion

	/// <summary>
	/// Called every frame by gSimulation: removes the props of powers that have ended, and once
	/// the last timed power is over lets queued dialogs open.
	/// </summary>
	public static void Tick() {
		if (fence != null && !isJungleFenceActive()) {
			Object.Destroy(fence);
			fence = null;
		}
		if (monkey != null && !isMonkeyMegaDozerActive()) {
			Object.Destroy(monkey);
			monkey = null;
		}
		bool timedPowerOn = isShieldActive() || isQuakeOn() || isMegaDozerActive() || isCannonActive() || isTornadoActive() || isPortalActive()
			|| isJungleFenceActive() || isMonkeyMegaDozerActive() || isCoinQuakeEgyptOn() || isSpiritCallActive();
		if (timedPowerWasOn && !timedPowerOn) {
			OpenQuedDlgs();
		}
		timedPowerWasOn = timedPowerOn;
	}

	/// <summary>
	/// Opens the next queued HUD dialog, unless a dialog is open or a power still runs.
	/// </summary>
	public static void OpenQuedDlgs() {
		if (!cHudDialogs.dialogBusy && !cHud.isPowerUpActive()) {
			cHudDialogs.OpenQuedDlgIfAny();
		}
	}
}
