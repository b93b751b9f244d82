/*
 * Moves this object to follow a camera target each frame. The target is either a given transform
 * or, in other-player mode, the first active player in GameManager.allPlayersInGame, with the
 * object placed at tragetOffecet from it. When the target is gone or inactive, other-player mode
 * switches to the next active player it finds. Otherwise the object returns to the position and
 * rotation captured in Awake.
 */
using Mirinia.Smokehead.Player;
using UnityEngine;

public class SpectratorHandler : MonoBehaviour
{
    private Transform target;
    public Vector3 tragetOffecet;
    private bool isOtherPlayerSpectat = false;

    [SerializeField] private GameObject spectratorCamera;
    private Transform trans;
    private Vector3 defaultPosition;
    private Quaternion defaultRotation;

    private void Awake()
    {
        // Cached before any target is set, so SetToDefault can restore the starting pose.
        trans = transform;
        defaultPosition = trans.position;
        defaultRotation = trans.rotation;
    }

    /// <summary>
    /// Runs after the frame's Update calls, so following uses the target's final position for the
    /// frame.
    /// </summary>
    private void LateUpdate()
    {
        if (target != null && target.gameObject.activeInHierarchy)
        {
            if (isOtherPlayerSpectat)
            {
                trans.position = target.position + tragetOffecet;
            }
            else
            {
                trans.position = target.position;
            }
        }
        else if(isOtherPlayerSpectat)
        {
            bool anyOtherPlayerLeft = false;
            foreach (var player in GameManager.allPlayersInGame)
            {
                if (player.Value.GameObject.activeInHierarchy)
                {
                    target = player.Value.Transform;
                    trans.position = target.position + tragetOffecet;
                    anyOtherPlayerLeft = true;
                    break;
                }
            }
            if(!anyOtherPlayerLeft)
            {
                SetToDefault();
            }
        }
        else
        {
            SetToDefault();
        }
    }

    public void SetToDefault()
    {
        trans.position = defaultPosition;
        trans.rotation = defaultRotation;
    }

    public void SetCamera(bool isOn)
    {
        spectratorCamera.SetActive(isOn);
    }

    public void SetSpectrator(Transform target, bool isCameraActive, bool isOtherPlayerSpectat)
    {
        this.isOtherPlayerSpectat = isOtherPlayerSpectat;        
        // Cleared first, so other-player mode with no active player leaves no target and
        // LateUpdate keeps resetting the pose.
        this.target = null;
        if (isOtherPlayerSpectat)
        {
            foreach (var player in GameManager.allPlayersInGame)
            {
                if (player.Value.GameObject.activeInHierarchy)
                {
                    this.target = player.Value.Transform;
                    break;
                }
                else
                {
                    SetToDefault();
                }
            }
            
        }
        else
        {
            this.target = target;
        }
        SetCamera(isCameraActive);
    }
}
