/*
 * Puts a grenade's current texture on the store model, loading it from Resources by the texture's
 * full-body path; with no current texture the model is left as it is.
 */
using UnityEngine;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.Store.Scriptable.Weapon;

public class StoreGrenade : MonoBehaviour
{
    [SerializeField]
    private Renderer gunRenderer;
	public GameObject parent;

	public void UpdateModal(GrenadeScriptableData data)
	{
		if(data.CurrentTexture ()!=null){
			UpdateTexture (data.CurrentTexture ().FullBodyPath());
		}

	}

	private void UpdateTexture(string path)
	{
		Texture tex=Resources.Load<Texture2D>(path);
		gunRenderer.material.mainTexture = tex;
	}
}
