/*
 * Spins a sprite through random prizes before landing on a chosen one: PlayAnim schedules
 * ChangeToRandom, which reschedules itself ten times, then AnimComplete shows the real prize,
 * restarts the end tween and sends the named callback to the receiver.
 */
using UnityEngine;
 
public class cUpcomingPrizeAnim : MonoBehaviour
{

	int totalRuns = 10;
	public float initialDelay = 0.1f;
	public float DelayDecFactor = 0.1f;

	//internal usage variables
	UISprite spriteObj;
	int currentRun;
	public TweenScale endAnim;
	string callbackName;
	GameObject callbackReceiver;
	string nextPrizeSprite;
	
	void Start()
	{
		spriteObj = GetComponent<UISprite>();
	}
	
	public void PlayAnim(string nextPrizeSprite_,GameObject receiver, string callback)
	{
		callbackReceiver = receiver;
		callbackName = callback;
		currentRun = 0;
		Invoke("ChangeToRandom", initialDelay);
		nextPrizeSprite = nextPrizeSprite_;
	}
	
	void ChangeToRandom()
	{
		if (currentRun < totalRuns)
		{
			int prizeId = Random.Range (1, 11);
			int prizeColor = Random.Range (0, 3);
			string spriteName = cQuestCard.GetPrizeSpriteName(cMasterPrefs.Instance.TableId, prizeId, prizeColor);
			spriteObj.spriteName =	spriteName;
			spriteObj.MakePixelPerfect();
			cAudio.PlaySound (cAudio.Sound.upcomingPrizeStart);
			// Each gap grows by DelayDecFactor: with the defaults, 0.1, 0.1, 0.2 and so on up to
			// 1.0 seconds.
			Invoke("ChangeToRandom", initialDelay + DelayDecFactor*currentRun);
			currentRun++;
		}
		else
		{
			// Here currentRun is 10, so the final wait is 0.1 + 0.1*8 = 0.9 seconds.
			Invoke("AnimComplete",  initialDelay + DelayDecFactor*(currentRun-2));
		}
	}

	public void StopAnim()
	{
		currentRun = 0;
		CancelInvoke("ChangeToRandom");
		CancelInvoke("AnimComplete");
	}
	void AnimComplete()
	{
		cAudio.PlaySound (cAudio.Sound.upcomingPrizeEnd);
		spriteObj.spriteName = nextPrizeSprite;
		spriteObj.MakePixelPerfect();
		endAnim.ResetToBeginning();
		endAnim.enabled = true;
		currentRun = 0;
		callbackReceiver.SendMessage(callbackName);
	}
}
