/*
 * Listens to the Player's StartHighLightAction and routes each die value to the static update and
 * clean hooks in this class. CleanAllWhenStart clears the treasure, battle, gain and both dice
 * states in one call.
 */
using UnityEngine;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.Map;

public class SteamUtils: MonoBehaviour
{
	void Awake()
	{
		// Needs a GameObject tagged Player with a Player component present when this wakes;
		// otherwise the lookup fails here.
		var player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		player.StartHighLightAction += DiceAchievement;
	}

	/// <summary>
	/// Only 1 and DiceMaxNum - 1 advance a hook, and each clears the other. With DiceMaxNum 7, a 6
	/// calls CleanDice(1) then UpdateThrowDice(6), and any value other than 1 or 6 clears both.
	/// </summary>
	void DiceAchievement(int dice)
	{
		int maxDice = GameDef.Get.DiceMaxNum;
		if (dice == maxDice - 1)
		{
			CleanDice(1);
			UpdateThrowDice(maxDice - 1);
		}
        else if(dice == 1)
        {
			CleanDice(maxDice - 1);
			UpdateThrowDice(1);
		}
        else
        {
			CleanDice(1);
			CleanDice(maxDice - 1);
		}
	}

	public static void UpdateTreasureState()
	{

	}

	public static void CleanTreasureState()
	{

	}

	public static void UpdateBattleState()
	{

	}

	public static void CleanBattleState()
	{

	}

	public static void UpdateGainState()
	{

	}

	public static void CleanGainState()
	{

	}

	public static void UpdatePassFirstLevel()
	{

	}

	public static void UpdateThrowDice(int dice)
	{

	}

	public static void CleanDice(int dice)
	{

	}

	public static void UnlockComeLevelMax()
	{

	}

	public static void UnlockPassLevelMax()
	{

	}

    public static void UnlockGetLegendInGolden()
    {

    }

	public static void UpdateColorfulJelly()
	{

	}

    public static void UnlockThreePassLevelFour()
    {

    }

	public static void UnlockEquipsAllUnlock()
	{

	}

	public static void UnlockFirstTreasureIsMonster()
	{

	}

	public static void UnlockMainEvent(int startId)
	{

	}

	public static void UnlockAllMainEvent()
	{

	}

    public static void UnlockAllBoss()
    {

    }

    public static void UnlockAllMonsters()
    {

    }

    public static void CleanAllWhenStart()
    {
		var player = GameDef.Get.Player;

		CleanTreasureState();
		CleanBattleState();
		CleanGainState();
		CleanDice(1);
		// Cleans the same two dice values that DiceAchievement tracks.
		CleanDice(GameDef.Get.DiceMaxNum - 1);
	}

	public static void UnlockPassHard()
    {

    }

	public static void UnlockAllClassPassHard()
    {

    }

    public static void UnlockAllAbilityPassHard()
    {

    }
}
