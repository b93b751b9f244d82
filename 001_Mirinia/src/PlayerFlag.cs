/*
 * Shows flag models on a player and keeps over Photon whether the player carries a flag. Every
 * flag event handler (respawn, death, drop, capture and return) clears the carry flag and hides
 * both models. SerializeState sends the one bool when writing. When reading, it shows the flag for
 * the stored team or hides both. SetUserTeam must set that team before a carrying state arrives.
 */
using ExitGames.Client.Photon;

using UnityEngine;

using static PlayerExtension;

public class PlayerFlag : MonoBehaviour
{
    public GameObject redTeamFlag;
    public GameObject blueTeamFlag;

    public bool userHasFlag = false;
    Team team;

    public void ActivateCapturedFlag(Team team)
    {
        if (team == Team.bad)
        {
            redTeamFlag.SetActive(true);
        }
        if (team == Team.good)
        {
            blueTeamFlag.SetActive(true);
        }
    }

    public void SetUserTeam(Team newTeam)
    {
        this.team = newTeam;
    }

    void ResetFlags()
    {
        userHasFlag = false;
        redTeamFlag.SetActive(false);
        blueTeamFlag.SetActive(false);
    }

    public void OnRespawn()
    {
        ResetFlags();
    }

    public void OnPlayerDie()
    {
        ResetFlags();
    }

    public void OnDropFlag()
    {
        ResetFlags();
    }

    public void OnCaptureFlag()
    {
        ResetFlags();
    }

    public void OnReturnFlag()
    {
        ResetFlags();
    }

    public void SerializeState(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(userHasFlag);
        }
        else
        {
            this.userHasFlag = (bool)stream.ReceiveNext();
            if (userHasFlag)
            {
                ActivateFlagRelated(team);
            }
            else
            {
                ResetFlags();
            }
        }
    }

    /// <summary>
    /// Shows the opposite model from ActivateCapturedFlag: bad shows the blue flag and good shows
    /// the red one.
    /// </summary>
    public void ActivateFlagRelated(Team team)
    {
        if (team == Team.bad)
        {
            blueTeamFlag.SetActive(true);
        }
        if (team == Team.good)
        {
            redTeamFlag.SetActive(true);
        }
    }
}
