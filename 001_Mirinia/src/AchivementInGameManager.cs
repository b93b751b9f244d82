using Mirinia.Smokehead.GamePlayUI;
using Mirinia.Smokehead.Stats;
using System;
using UnityEngine;

public class AchivementInGameManager  {

    public static event Action<GameDataType> SendMsgOnAchivementCompletionCompletion;
    Mirinia.Smokehead.Player.Data.PlayerData palyerData;
    Achivement[] achivementList;

    public AchivementInGameManager(Achivement[] achivementList)
    {
        this.achivementList = achivementList;
        palyerData = DataManager.instance.playerData;
    }
	public void UpdateAchivement()
    {
        foreach (Achivement ach in achivementList)
        {
            if (ach.IsCompleted)
                continue;
            int status = ach.SetCurrentValue();
            if (ach.IsCompleted)
            {
                Debug.Log(ach.AchivementName);
                SendMsgOnAchivementCompletionCompletion?.Invoke(GameDataType.Achivement);
            }
        }
    }
}
