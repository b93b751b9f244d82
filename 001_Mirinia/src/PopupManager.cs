/*
 * Shows the GameObject at a toggle's buttonNo when it turns on and hides it when it turns off.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour {

    [SerializeField]
    GameObject[] gameObjects;

    public void Activate(CustomToogle togle)
    {
        if (togle.isOn)
        {
            gameObjects[togle.buttonNo].SetActive(true);
        }
        else
        {
            gameObjects[togle.buttonNo].SetActive(false);
        }
    }
}
