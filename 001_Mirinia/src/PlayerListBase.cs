/*
 * Base for scoreboards. Subclasses override UpdatePausePlayersList to refresh their rows, and the
 * default does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerListBase : MonoBehaviour 
{
	public virtual void UpdatePausePlayersList()
	{}
}
