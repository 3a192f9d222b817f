/*
 * Drives two cannons, left and right, that fire umbrellas and, when quest card 41 is revealed,
 * coins, with all state kept in static fields shared by every instance. ActivatePigmeUmbrella
 * prepares one umbrella per side, launchPigmeUmbrella or ActivateEventPigmeUmbrella sets how many
 * shots remain, and FixedUpdate fires one shot per fireDelay while any remain. Each Fire call
 * launches the umbrella prepared earlier, prepares the next one on the other side and flips
 * shootLeft; FireCoins continues the same alternation. Dummy balls tween on the cannons and, once
 * their tween time passes, trigger the next preparation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DebugUtility;

public class PigmeUmbrella : MonoBehaviour
{
    /// <summary>
    /// Side of the next shot; Fire and FireCoins both read and flip it, so coins continue the
    /// umbrellas' alternation.
    /// </summary>
    static bool shootLeft = true;
    /// <summary>
    /// Seconds a recoiled mesh stays offset before FixedUpdate puts it back.
    /// </summary>
    static float recoilDelay = 0.05f;
    static float leftRecoilStamp = 0;
    static float rightRecoilStamp = 0;
    static Vector3 leftOriginalPos = Vector3.zero;
    static Vector3 rightOriginalPos = Vector3.zero;
    static bool leftRecoiled = false;
    static bool rightRecoiled = false;
    public static int umbrellaRemaining = 0;
    public static int coinsLeft = 0;
    public static int powerValue = 5;
    /// <summary>
    /// Shared by Fire and FireCoins, so both kinds of shot keep at least fireDelay (0.65 s) apart.
    /// </summary>
    static float fireStamp = 0;
    static float fireDelay = .65f;

    static pInactiveReferences refs;
    public static bool isActivated = false;  
    public static bool islaunched = false;
    public static int leftBallColorId = 0;
    public static int rightBallColorId = 0;

    static float coinFireVelocityFactor = 5.0f;
    /// <summary>
    /// Set when ActivatePigmeUmbrella has already created the right umbrella, so the next left shot
    /// only aims it instead of creating another.
    /// </summary>
    static bool isRightUmbrellahActivated = false;
    static Vector3 firstRightSpawnPoint = Vector3.zero;
    public static pAudioReferences audioRefs;

    /// <summary>
    /// Fixed local poses for the cannon meshes during coin recoil. The reset restores the pigmy
    /// meshes to leftOriginalPos and rightOriginalPos and the cannon meshes to their own poses.
    /// </summary>
    static Vector3 leftRecoilPos = new Vector3(12.92909f, -5.866361f, -11.61481f);
    static Vector3 rightRecoilPos = new Vector3(-10.68366f, -4.584135f, -10.31056f);
    static Vector3 leftCannonPos = Vector3.zero;
    static Vector3 rightCannonPos = Vector3.zero;


    /// <summary>
    /// Spawn point and velocity worked out for the umbrella that the next Fire call launches.
    /// </summary>
    static Vector3 spawnPoint = Vector3.zero;
    static Vector3 velocity = Vector3.zero;

    /// <summary>
    /// The umbrellas waiting to be launched; after DeActivatePigme destroys them, Unity's == null
    /// reports true, so they get recreated.
    /// </summary>
    static GameObject umbrellaLeft = null;
    static GameObject umbrellaRight = null;

    static Vector3 targetPoint = Vector3.zero;
    public static List<GameObject> leftDummyBalls;
    public static List<GameObject> rightDummyBalls;

    void Awake () {
        islaunched = false;
        isActivated = false;
        audioRefs = GameObject.Find("AudioReferences").GetComponent<pAudioReferences>();
        refs = GameObject.Find("InactiveReferences").GetComponent<pInactiveReferences>();
		leftOriginalPos = refs.pigmyMeshLeft.transform.localPosition;
		rightOriginalPos = refs.pigmyMeshRight.transform.localPosition;
        leftCannonPos = refs.cannonLeftMesh.transform.localPosition;
        rightCannonPos = refs.cannonRightMesh.transform.localPosition;
        leftDummyBalls = refs.leftDummyBalls;
        rightDummyBalls = refs.rightDummyBalls;
    }

    /// <summary>
    /// Same setup as Awake, callable without an instance so the static references can be reloaded.
    /// </summary>
    public static void Initilize()
    {
        islaunched = false;
        isActivated = false;
        audioRefs = GameObject.Find("AudioReferences").GetComponent<pAudioReferences>();
        refs = GameObject.Find("InactiveReferences").GetComponent<pInactiveReferences>();
        leftOriginalPos = refs.pigmyMeshLeft.transform.localPosition;
        rightOriginalPos = refs.pigmyMeshRight.transform.localPosition;
        leftCannonPos = refs.cannonLeftMesh.transform.localPosition;
        rightCannonPos = refs.cannonRightMesh.transform.localPosition;
        leftDummyBalls = refs.leftDummyBalls;
        rightDummyBalls = refs.rightDummyBalls;
    }

    void FixedUpdate() {

        // Undo a recoil offset once recoilDelay has passed since the shot that set it.
        if (leftRecoiled && Time.time - leftRecoilStamp > recoilDelay) {
			leftRecoiled = false;
			refs.pigmyMeshLeft.transform.localPosition = leftOriginalPos;
			refs.cannonLeftMesh.transform.localPosition = leftCannonPos;
        }

        if (rightRecoiled && Time.time - rightRecoilStamp > recoilDelay) {
			rightRecoiled = false;
			refs.pigmyMeshRight.transform.localPosition = rightOriginalPos;
			refs.cannonRightMesh.transform.localPosition = rightCannonPos;
        }

        // Fire resets fireStamp before the coin check runs, so the coin test fails in that step.
        // Because launchPigmeUmbrella sets coinsLeft equal to umbrellaRemaining, all umbrellas go
        // first and the coins follow, one every fireDelay.
        if (umbrellaRemaining > 0 && Time.time - fireStamp > fireDelay)
        {
            Fire();
        }
        if (coinsLeft > 0 && Time.time - fireStamp > fireDelay && cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card41))
        {
            FireCoins();
        }
        else
        {
            // Without card 41 no coins fire, so the ambush flag is cleared on every step.
            if(!cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card41))
            {
                cTable.pigmyAmbush = false;
            }
           
        }
        // islaunched drops once the umbrellas are used up, which lets TweenFinished start a new
        // preparation.
        if (umbrellaRemaining == 0)
        { 
            islaunched = false;
        }
    }

    /// <summary>
    /// Called by name through Invoke 2 s after the last umbrella. It reloads the dummy balls only
    /// on the jungle table when the capped karma fill reaches minKarma and the karma type is
    /// GumBalls; queued dialogs open and the spinning sound stops in every case.
    /// </summary>
    public void PigmyKarmaEnded()
    {
        // The karma fill is capped at 100 before it is compared with minKarma.
        float karmaPercentage = Mathf.Min(100f, cTableCurrentKarmas.GetKarmaFillForTable(ConstantInfo.PRIZE_CABINET_VODOO_TABLE));
        if (cTable.IsJungleTable() && karmaPercentage >= gEconomy.generalSettings.minKarma && cTableCurrentKarmas.GetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_VODOO_TABLE) == KarmaType.GumBalls)
        {
            ActivePigme();
        }
        cTable.OpenQuedDlgs();
        NGUITools.SetActive(audioRefs.PigmySpinningSound.gameObject, false);
    }

    public void Fire() {
        fireStamp = Time.time;
        // Counted before firing, so the shot that brings the count to 0 is still fired and
        // schedules PigmyKarmaEnded.
        umbrellaRemaining--;  

        if(umbrellaRemaining == 0)
        {
            Invoke("PigmyKarmaEnded", 2.0f);
        }

        if (!shootLeft) {

            NGUITools.SetActive(rightDummyBalls[rightBallColorId], false);

            // The right umbrella normally exists from the previous left shot or from
            // ActivatePigmeUmbrella; it is only created here if missing.
            if (umbrellaRight == null)
            {
                umbrellaRight = (GameObject)Instantiate(refs.umbrellas[rightBallColorId], spawnPoint, Quaternion.Euler(-10, 0f, 0f));
            }
            umbrellaRight.GetComponent<SphereCollider>().enabled = true;
            umbrellaRight.GetComponent<Rigidbody>().useGravity = true;
            // The velocity prepared on the earlier shot is applied only now, together with gravity
            // and the collider.
            umbrellaRight.GetComponent<Rigidbody>().velocity = velocity;
            // Recoil: the pigmy mesh moves 0.5 down in x and 2 back in z until FixedUpdate
            // restores it.
            refs.pigmyMeshRight.transform.localPosition = new Vector3(rightOriginalPos.x - .5f, rightOriginalPos.y, rightOriginalPos.z - 2f);
            rightRecoilStamp = Time.time;
            rightRecoiled = true;
            // Prepares the next left umbrella at a random x between the middle and the left limit,
            // at speed 27; it is scheduled for destruction 3 s after creation whether or not it
            // has been launched.
            if (umbrellaRemaining > 0) {
                spawnPoint = refs.umbrellaLeftSource.transform.position;
                shootLeft = true;
				targetPoint = refs.umbrellaLeftMax.transform.position;
				targetPoint.x = Random.Range(refs.umbrellaMid.transform.position.x, targetPoint.x);
                umbrellaLeft = (GameObject)Instantiate(refs.umbrellas[leftBallColorId], spawnPoint, Quaternion.Euler(-10, 0f, 0f));
                velocity = (targetPoint - spawnPoint).normalized * 27f;
                spawnPoint = refs.umbrellaRightSource.transform.position;
                UnityEngine.Object.DestroyObject(umbrellaLeft, 3.0f);
			}
            selectColorAndActivateMovingBall(rightDummyBalls[rightBallColorId]);
        }
        else {

            // The left dummy ball is hidden and restarted at once, before the umbrella leaves.
            NGUITools.SetActive(leftDummyBalls[leftBallColorId], false);
            selectColorAndActivateMovingBall(leftDummyBalls[leftBallColorId]);

            if (umbrellaLeft == null)
            {
                umbrellaLeft = (GameObject)Instantiate(refs.umbrellas[leftBallColorId], spawnPoint, Quaternion.Euler(-10, 0f, 0f));
            }
            umbrellaLeft.GetComponent<SphereCollider>().enabled = true;
            umbrellaLeft.GetComponent<Rigidbody>().useGravity = true;
            umbrellaLeft.GetComponent<Rigidbody>().velocity = velocity;
            refs.pigmyMeshLeft.transform.localPosition = new Vector3(leftOriginalPos.x + .5f, leftOriginalPos.y, leftOriginalPos.z - 2f);
            leftRecoilStamp = Time.time;
            leftRecoiled = true;
            
            if (umbrellaRemaining > 0) {
                if (!isRightUmbrellahActivated)
                {
                    spawnPoint = refs.umbrellaRightSource.transform.position;
                    shootLeft = false;
					targetPoint = refs.umbrellaRightMax.transform.position;
					targetPoint.x = Random.Range(targetPoint.x, refs.umbrellaMid.transform.position.x);
                    umbrellaRight = (GameObject)Instantiate(refs.umbrellas[rightBallColorId], spawnPoint, Quaternion.Euler(-10, 0f, 0f));
                    velocity = (targetPoint - spawnPoint).normalized * 27f;        
				}
			    else {
                    shootLeft = false;
                    isRightUmbrellahActivated = false;
                    // On the first right shot the umbrella already came from
                    // ActivatePigmeUmbrella. It aims from firstRightSpawnPoint at a right target.
                    targetPoint = refs.umbrellaRightMax.transform.position;
                    targetPoint.x = Random.Range(targetPoint.x, refs.umbrellaMid.transform.position.x);
                    velocity = (targetPoint - firstRightSpawnPoint).normalized * 27f;

                    // Sets the right recoil flag without moving a mesh, so FixedUpdate just writes
                    // the rest poses back after recoilDelay.
                    rightRecoilStamp = Time.time;
                    rightRecoiled = true;
				}
            }
        }

        cAudio.PlaySound(cAudio.Sound.pigmyShot);
        cOptions.Vibrate();
    }


     /// <summary>
     /// Fires one small coin, alternating cannons through the same shootLeft flag used by
     /// umbrellas. Its spawn point, target and velocity are locals; the static umbrella ones stay
     /// untouched.
     /// </summary>
     public static void FireCoins() {

        DebugUtility.Debug.Log("I m in fire coin");
        fireStamp = Time.time;
        
        coinsLeft--;
        // The last coin ends the ambush and opens queued dialogs.
        if (coinsLeft ==0)
        {
            cTable.pigmyAmbush = false;
            cTable.OpenQuedDlgs();
        }

        Vector3 coinVelocity = Vector3.zero;
        Vector3 coinSpawnPoint = Vector3.zero;
        GameObject coin = null;
        Vector3 coinTargetPoint = Vector3.zero;

        // Each side spawns a small coin at its cannon source, aims it at a random x toward the
        // middle at speed 5, snaps the cannon mesh to its fixed recoil pose and plays the fire
        // effect at a fixed world position.
        if (shootLeft) {

            coinSpawnPoint = refs.cannonLeftSource.transform.position;
            shootLeft = false;
            coinTargetPoint = refs.cannonLeftMax.transform.position;
            coinTargetPoint.x = Random.Range(refs.cannonMid.transform.position.x, coinTargetPoint.x);
            coin = (GameObject)Instantiate(refs.coinSmall, coinSpawnPoint, Quaternion.Euler(0f, 0f, 0f));
            coinVelocity = (coinTargetPoint - coinSpawnPoint).normalized * coinFireVelocityFactor;
            refs.cannonLeftMesh.transform.localPosition = leftRecoilPos;
            leftRecoilStamp = Time.time;
            leftRecoiled = true;
            Object.Instantiate (refs.cannonCoinFireEffect, new Vector3 (-.75f, 1.75f, -1f), Quaternion.Euler (0f, 0f, 0f));
        }
        else {
            coinSpawnPoint = refs.cannonRightSource.transform.position;
            shootLeft = true;
            coinTargetPoint = refs.cannonRightMax.transform.position;
            coinTargetPoint.x = Random.Range(coinTargetPoint.x, refs.cannonMid.transform.position.x);
            coin = (GameObject)Instantiate(refs.coinSmall, coinSpawnPoint, Quaternion.Euler(0f, 0f, 0f));
            coinVelocity = (coinTargetPoint - coinSpawnPoint).normalized * coinFireVelocityFactor;
            refs.cannonRightMesh.transform.localPosition = rightRecoilPos;
            rightRecoilStamp = Time.time;
            rightRecoiled = true;
            Object.Instantiate (refs.cannonCoinFireEffect, new Vector3 (-4.53f, 1.75f, -1f), Quaternion.Euler (70f, 0f, 0f));
        }

        coin.GetComponent<Rigidbody>().velocity = coinVelocity;

        cAudio.PlaySound(cAudio.Sound.CannonCoinShoot);
        cOptions.Vibrate();    
     }   

     public static void launchPigmeUmbrella()
     {
        isActivated = false;
        islaunched = true;

        // coinsLeft is only set when card 41 is revealed; otherwise it keeps its previous value.
        umbrellaRemaining = cData.GetUmbrellaForPigme(); DebugUtility.Debug.Log(umbrellaRemaining);

        if (cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card41))
        {
            coinsLeft = umbrellaRemaining;
        }
     }

     /// <summary>
     /// Prepares both umbrellas if either is missing: the left one with its aim and speed 27 worked
     /// out now, the right one at firstRightSpawnPoint with its aim left to the first left Fire
     /// call. The spinning sound starts whenever sound effects are on, even if nothing is prepared.
     /// </summary>
     public static void ActivatePigmeUmbrella()
     {
        if (cMasterPrefs.Instance.AfxSoundOn)
        {
            if (refs == null)
            {
                audioRefs = GameObject.Find("AudioReferences").GetComponent<pAudioReferences>();
            }

            NGUITools.SetActive(audioRefs.PigmySpinningSound.gameObject, true);
        }

         if ((umbrellaRight == null) ||(umbrellaLeft ==null))
         {
            isActivated = true;

            // Looked up here as well, since this static method can run before any Awake.
            if (refs == null)
            {
                refs = GameObject.Find("InactiveReferences").GetComponent<pInactiveReferences>();
            }

             spawnPoint = refs.umbrellaLeftSource.transform.position;
             shootLeft = true;
             targetPoint = refs.umbrellaLeftMax.transform.position;
             targetPoint.x = Random.Range(refs.umbrellaMid.transform.position.x, targetPoint.x);
             umbrellaLeft = (GameObject)Instantiate(refs.umbrellas[leftBallColorId], spawnPoint, Quaternion.Euler(-10, 0f, 0f));
             velocity = (targetPoint - spawnPoint).normalized * 27f;
             isRightUmbrellahActivated = true;

             firstRightSpawnPoint = refs.umbrellaRightSource.transform.position;
             umbrellaRight = (GameObject)Instantiate(refs.umbrellas[rightBallColorId], firstRightSpawnPoint, Quaternion.Euler(-10, 0f, 0f));
         }
     }

     /// <summary>
     /// Skipped while launched with fewer than 2 umbrellas left, so once a Fire call leaves 1 or 0
     /// umbrellas, the fired side's dummy ball is not shown again.
     /// </summary>
     private static void selectColorAndActivateMovingBall(GameObject ball)
     {
       if (islaunched && umbrellaRemaining < 2)
       {
          return;
       }

        DebugUtility.Debug.Log("Activating moving balls");
        NGUITools.SetActive(ball, true);
        // The coroutine runs on the ball's own TweenPosition, so Unity stops it if the ball is
        // deactivated first, as Fire does when it hides the ball.
        ball.GetComponent<TweenPosition>().StartCoroutine(TweenFinished(ball));
        ball.GetComponent<TweenPosition>().Play(true);
     }

     /// <summary>
     /// Shows both dummy balls when an umbrella is missing; the first TweenFinished to end then
     /// prepares the umbrellas, and isActivated keeps the second from doing it again.
     /// </summary>
     public static void ActivePigme()
     {
         if (umbrellaRight == null || umbrellaLeft == null)
         {   

            DebugUtility.Debug.Log(leftBallColorId);  
             selectColorAndActivateMovingBall(leftDummyBalls[leftBallColorId]);
             selectColorAndActivateMovingBall(rightDummyBalls[rightBallColorId]);
         }
     }

     /// <summary>
     /// Cycles a side's color index 0, 1, 2, 0, which picks the umbrella prefab and dummy ball used
     /// next.
     /// </summary>
     private static void UpdateBallColor(bool isRight)
     {
         if (isRight)
         {
            rightBallColorId++;
             if (rightBallColorId > 2)
             {
                rightBallColorId = 0;
             }

         }else
         {
             leftBallColorId++;
             if (leftBallColorId> 2)
             {
                 leftBallColorId = 0;
             }
         }
     }

     public static void ActivateEventPigmeUmbrella(int level)
     {

        ActivatePigmeUmbrella();

        // The key is the enum name, an underscore and the level; value1 of that upgrade becomes
        // the shot count.
        string key = KarmaType.GumBalls + "_" + level;
        umbrellaRemaining = (int)gEconomy.upgradesKarma[key].value1;  

        isActivated = true;
        // Colors advance after preparing, so they apply to the next preparation, not to the
        // umbrellas just created.
        UpdateBallColor(true);
        UpdateBallColor(false);

     }

     /// <summary>
     /// Hides the ball fireDelay seconds after its tween starts, then prepares umbrellas unless
     /// they are already prepared or launched.
     /// </summary>
     public static IEnumerator TweenFinished(GameObject ball)
     {
        yield return new WaitForSeconds(fireDelay);
        NGUITools.SetActive(ball, false);
        if (!isActivated && !islaunched)
        {
            DebugUtility.Debug.Log("Activete ");
              ActivatePigmeUmbrella();   
              isActivated = true; 
              UpdateBallColor(true);
              UpdateBallColor(false);
        }
     }
     /// <summary>
     /// Clears the flags and destroys any waiting umbrellas; the remaining counts are left as they
     /// are.
     /// </summary>
     public static void DeActivatePigme()
     {
        DebugUtility.Debug.Log("DeactivetePigme");
        islaunched = false;
         isActivated = false;
         cTable.pigmyAmbush = false;
         if (umbrellaLeft != null)
         Destroy(umbrellaLeft.gameObject);
        if(umbrellaRight != null)
         Destroy(umbrellaRight.gameObject);
     }

}
