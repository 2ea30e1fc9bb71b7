/*
 * Gives the child a rotating need, a thirst flag and its on-screen bars and buttons, driven by
 * three coroutines that Start launches and that poll shared manager state. NeedsGen draws a random
 * need from the per-need chances, filtered by IsSatisfied against the child's stage. It then
 * repeatedly asks the game window to show that need. ReportProgress is the entry point from
 * outside: it turns a fulfilled need into stage progress, with a bonus when it matches the current
 * need. ChildThirst sets the thirst flag that makes DRINK eligible, and BarsActivity shows or
 * hides the child UI according to stage, season, location and child state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChildNeedsScript : MonoBehaviour
{
	public enum ChildNeed
	{
		NONE = -1,
		EAT_ACORN,
		EAT_BERRY,
		EAT_MUSHROOM,
		ATTACK_MOUSE,
		ATTACK_SNAKE,
		ATTACK_BADGER,
		SLEEP,
		DRINK
	}
	
	// The child's stages as ChildManager.childStage counts them.
	public static class ChildStage
	{
		public const int CHILD = 1;
	}
	
	public ChildNeed curNeed = ChildNeed.NONE;
	/// <summary>
	/// Chance from 0 to 1 for each need, indexed by the need's enum value, so it needs at least
	/// eight entries (EAT_ACORN at 0 through DRINK at 7).
	/// </summary>
	public float[] childNeedChance;
	/// <summary>
	/// Seconds NeedsGen waits after picking a need before it starts pushing it to the window.
	/// </summary>
	public float childNeedPause = 2.0f;
	public float childNeedUpdateInterval = 300.0f;
	/// <summary>
	/// Counts up by 0.1 per NeedsGen tick rather than by real time, so an interval of 300 takes
	/// 3000 ticks.
	/// </summary>
	public float childNeedUpdateCooldown = 0.0f;
	public float childThirstInterval = 10.0f;
	public bool isChildThirst = false;
	
	void Start ()
	{
		StartCoroutine(NeedsGen());
		StartCoroutine(ChildThirst());
		StartCoroutine(BarsActivity());
	}

	void Update ()
	{

	}

	/// <summary>
	/// Decides which needs are allowed at the current stage: eating from stage 1 up, attacks only
	/// at stage 2, drinking only at stage 2 while thirsty, and sleep never.
	/// </summary>
	private bool IsSatisfied(ChildNeed need)
	{
		switch (need)
		{
		case ChildNeed.EAT_ACORN:
			if (Managers.childManager.childStage > 0)
				return true;
			
			break;
		case ChildNeed.EAT_BERRY:
			if (Managers.childManager.childStage > 0)
				return true;
			
			break;
		case ChildNeed.EAT_MUSHROOM:
			if (Managers.childManager.childStage > 0)
				return true;
			
			break;
		case ChildNeed.ATTACK_MOUSE:
			if (Managers.childManager.childStage > 1 && Managers.childManager.childStage < 3)
				return true;
			
			break;
		case ChildNeed.ATTACK_BADGER:
			if (Managers.childManager.childStage > 1 && Managers.childManager.childStage < 3)
				return true;
			
			break;
		case ChildNeed.ATTACK_SNAKE:
			if (Managers.childManager.childStage > 1 && Managers.childManager.childStage < 3)
				return true;
			
			break;
		case ChildNeed.SLEEP:
			return false;
		case ChildNeed.DRINK:
			if (isChildThirst && Managers.childManager.childStage > 1 && Managers.childManager.childStage < 3)
				return true;
			
			break;
		}
			
		return false;
	}

	/// <summary>
	/// Does nothing but wait while childStage is 0. Otherwise it picks a new need when the cooldown
	/// runs out or when ReportProgress has cleared the current one.
	/// </summary>
	IEnumerator NeedsGen ()
	{
		ChildNeed lastNeed = ChildNeed.NONE;
		
		while (true)
		{
			if (Managers.childManager.childStage != 0)
			{
				if ((childNeedUpdateCooldown >= childNeedUpdateInterval || curNeed == ChildNeed.NONE) && Managers.windowManager.windowGame.childIconImage != null)
				{
					childNeedUpdateCooldown = 0.0f;

					if (Managers.windowManager.windowGame.childIconImage != null)
						Managers.windowManager.windowGame.childIconImage.enabled = false;

					// Draws until one index passes all three tests, yielding a frame per draw. For
					// example, with a chance of 0.5 a roll of 0.7 rejects the draw. lastNeed keeps
					// the same need from being picked twice in a row.
					while (true)
					{
						// The integer overload excludes the upper bound, so this gives 0 to 7, the
						// eight real needs, never NONE.
						int needIndex = Random.Range(0, 8);

						yield return null;

						if (Random.Range(0.0f, 1.0f) > childNeedChance[needIndex] || !IsSatisfied((ChildNeed)needIndex) || needIndex == (int)lastNeed)
							continue;

						curNeed = (ChildNeed)needIndex;
						lastNeed = curNeed;
						break;
					}

					yield return new WaitForSeconds(childNeedPause);
				}

				// Re-sends the need on every tick, but only while the inside bar is hidden and the
				// child is not in one of the four away or transitional states.
				if (curNeed != ChildNeed.NONE && Managers.windowManager.windowGame.childIconImage != null && !Managers.windowManager.windowGame.childBarInside.IsEnable && Managers.childManager.state != ChildScript.ChildState.BACK_SITTING && Managers.childManager.state != ChildScript.ChildState.DISAPPEARING && Managers.childManager.state != ChildScript.ChildState.DISABLED && Managers.childManager.state != ChildScript.ChildState.SUMMON)
					Managers.windowManager.windowGame.ChildNeedUpdate();

				if (childNeedUpdateCooldown < childNeedUpdateInterval)
					childNeedUpdateCooldown += 0.1f;

				yield return new WaitForSeconds(0.1f);
			}
			else
				yield return new WaitForSeconds(1.0f);
		}
	}

	/// <summary>
	/// Re-applies UI visibility every 0.1 seconds. In winter it hides everything and skips the
	/// rest. At stage 0 it hides everything too, and the stage checks below then match nothing.
	/// </summary>
	IEnumerator BarsActivity ()
	{
		while (true)
		{
			if (Managers.childManager.childStage == 0 || Managers.seasonManager.curSeason == SeasonManager.Season.WINTER)
			{
				Managers.windowManager.windowGame.childBarInside.IsEnable = false;
				Managers.windowManager.windowGame.childBarOutside.IsEnable = false;
				Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
				Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);
				Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(false);
				Managers.windowManager.childSpecialButton.gameObject.SetActive(false);
				Managers.windowManager.windowGame.childIconBillboard.SetActive(false);

				if (Managers.seasonManager.curSeason == SeasonManager.Season.WINTER)
				{
					yield return new WaitForSeconds(0.1f);
					continue;
				}
			}

			if (Managers.childManager.childStage == 1)
			{
				if (Managers.childManager.state == ChildScript.ChildState.NEST_SITTING)
					Managers.windowManager.windowGame.childIconBillboard.SetActive(true);
				else
					Managers.windowManager.windowGame.childIconBillboard.SetActive(false);
			}
			
			if (Managers.childManager.childStage == 2)
			{
				// Inside the house only the inside bar can show, and only while the child sits in
				// the nest.
				if (Managers.playerManager.insideHouse)
				{
					if (Managers.childManager.state == ChildScript.ChildState.NEST_SITTING)
						Managers.windowManager.windowGame.childBarInside.IsEnable = true;
					else
						Managers.windowManager.windowGame.childBarInside.IsEnable = false;
					
					Managers.windowManager.windowGame.childBarOutside.IsEnable = false;
					Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
					Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);
					
					if (Managers.windowManager.windowGame.childIconBillboard.activeSelf)
						Managers.windowManager.windowGame.childIconBillboard.SetActive(false);
				}
				else
				{
					Managers.windowManager.windowGame.childBarInside.IsEnable = false;
					
					// Outside, the billboard shows unless the child is away or transitional. A
					// disabled child gets the call button, while an active child away from the
					// nest gets the uncall button and the outside bar.
					if (Managers.playerManager.playerScript.childButtonsEnable)
					{
						if (Managers.childManager.state != ChildScript.ChildState.BACK_SITTING && Managers.childManager.state != ChildScript.ChildState.DISAPPEARING && Managers.childManager.state != ChildScript.ChildState.DISABLED && Managers.childManager.state != ChildScript.ChildState.SUMMON)
						{
							if (!Managers.windowManager.windowGame.childIconBillboard.activeSelf)
								Managers.windowManager.windowGame.childIconBillboard.SetActive(true);
						}
						else
							Managers.windowManager.windowGame.childIconBillboard.SetActive(false);

						if (Managers.childManager.state != ChildScript.ChildState.DISABLED)
						{
							if (Managers.childManager.state != ChildScript.ChildState.NEST_SITTING)
							{
								Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
								Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(true);
								Managers.windowManager.windowGame.childBarOutside.IsEnable = true;
							}
							else
							{
								Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
								Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);
								Managers.windowManager.windowGame.childBarOutside.IsEnable = false;
							}
						}
						else
						{
							if (Managers.childManager.state != ChildScript.ChildState.NEST_SITTING)
							{
								Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(true);
								Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);
							}
							else
							{
								Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
								Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);
							}
							
							Managers.windowManager.windowGame.childBarOutside.IsEnable = false;
						}
					}
					else
					{
						Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
						Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);
					}
				}
			}
			
			// From stage 3 on, all child UI stays hidden.
			if (Managers.childManager.childStage > 2)
			{
				Managers.windowManager.windowGame.childBarInside.IsEnable = false;
				Managers.windowManager.windowGame.childBarOutside.IsEnable = false;
				Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
				Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);
				Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(false);
				Managers.windowManager.childSpecialButton.gameObject.SetActive(false);
				Managers.windowManager.windowGame.childIconBillboard.SetActive(false);
			}

			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Any need earns progress, but only the current need plays the sound, sends the quest event,
	/// passes activation and applies the manager's multiplier.
	/// </summary>
	public void ReportProgress (ChildNeed need)
	{
		float multiplier = 1.0f;
		bool activation = false;

		// Drinking clears thirst even when DRINK is not the current need.
		if (need == ChildNeed.DRINK)
			isChildThirst = false;

		if (need == curNeed)
		{
			activation = true;

			Managers.soundManager.PlayAudioClip(SoundIndex.CHILD_NEED);
			Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.CHILD_GROW_ACTION, 0, 0);

			multiplier = Managers.childManager.childNeedMultiplier;
		}

		// Truncates toward zero: a base of 7 with a multiplier of 1.5 gives 10.5, which becomes
		// 10.
		int progress = (int)(Managers.childManager.progressForNeeds[(int)need] * multiplier);

		// Clearing the need lets NeedsGen choose the next one on its next tick without waiting out
		// the cooldown.
		if (need == curNeed)
			curNeed = ChildNeed.NONE;

		Managers.childManager.AddStageProgress(progress, activation);
	}

	/// <summary>
	/// Sets thirst childThirstInterval seconds after it was last cleared. Because the cleared flag
	/// is polled every 0.5 seconds, the next interval can start up to half a second late.
	/// </summary>
	IEnumerator ChildThirst ()
	{
		while (true)
		{
			if (!isChildThirst)
			{
				yield return new WaitForSeconds(childThirstInterval);
				
				isChildThirst = true;
			}
			
			yield return new WaitForSeconds(0.5f);
		}
	}
}
