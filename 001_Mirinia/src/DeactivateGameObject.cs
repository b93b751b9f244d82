/*
 * Exposes a public method that deactivates the GameObject carrying this component.
 */
using UnityEngine;

public class DeactivateGameObject : MonoBehaviour {
    public void Deactivate() {
        this.gameObject.SetActive(false);
    }
}
