/*
 * Hides this region container and shows the select-region button again.
 */
using UnityEngine;

public class SelectRegionContainer : MonoBehaviour {

    [SerializeField]
    GameObject selectRegionButton;

    public void DisableContainer()
    {
        gameObject.SetActive(false);
        selectRegionButton.gameObject.SetActive(true);
    }
}
