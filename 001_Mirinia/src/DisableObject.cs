/*
 * Each time the object is enabled, a timer starts. After disableTime seconds it either destroys
 * the object (also calling DestroyAll on photonView when one is set) or recycles or deactivates
 * it.
 */
using UnityEngine;
using System.Collections;

public class DisableObject : MiriniaMonoBehaviour
{
    [SerializeField] bool isRecycle;
    [SerializeField] bool isDestroy;
    [SerializeField] float disableTime;
    [SerializeField] PhotonView photonView;

    private void OnEnable()
    {
        if (isDestroy)
        {
            StartCoroutine(WaitAndDestroyObject(disableTime));
        }
        else
        {
            StartCoroutine(WaitAndDisableObject(disableTime));
        }
    }

    private void OnDisable()
    {
        // Stopping coroutines here cancels a pending timer if the object is disabled early, so the
        // next enable starts a fresh countdown.
        StopAllCoroutines();
    }

    IEnumerator WaitAndDisableObject(float time)
    {
        yield return new WaitForSeconds(time);
        if (isRecycle)
        {
            GameObject.Recycle();
        }
        else
        {
            GameObject.SetActive(false);
        }
    }
    IEnumerator WaitAndDestroyObject(float time)
    {
        yield return new WaitForSeconds(time);

        Destroy(gameObject);

        if (photonView != null)
        {
            photonView.DestroyAll();
        }
    }
}
