/*
 * Serializable pairing of a string id with a sprite.
 */
using UnityEngine;

[System.Serializable]
public struct SpriteIdentity
{
	public string id;
	public Sprite sprite;
}
