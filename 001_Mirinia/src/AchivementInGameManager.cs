/*
 * Refreshes each unfinished achievement in a fixed array and raises a static event once for each
 * one that turns completed during that refresh.
 */
using Mirinia.Smokehead.GamePlayUI;
using Mirinia.Smokehead.Stats;
using System;
using UnityEngine;

public class AchivementInGameManager  {

    public static event Action<GameDataType> SendMsgOnAchivementCompletion;
    Mirinia.Smokehead.Player.Data.PlayerData playerData;
    Achivement[] achivementList;

    public AchivementInGameManager(Achivement[] achivementList)
    {
        this.achivementList = achivementList;
        playerData = DataManager.instance.playerData;
    }
	public void UpdateAchivement()
    {
        foreach (Achivement ach in achivementList)
        {
            // Skipping finished entries means the completion event fires only on the call where an
            // achievement flips to completed.
            if (ach.IsCompleted)
                continue;
            ach.SetCurrentValue();
            if (ach.IsCompleted)
            {
                Debug.Log(ach.AchivementName);
                SendMsgOnAchivementCompletion?.Invoke(GameDataType.Achivement);
            }
        }
    }
}
