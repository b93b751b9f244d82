/*
 * Declares an empty marker component and a serializable surface name paired with its sound clips.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SurfaceIdentifier : MonoBehaviour
{
}

[Serializable]
public class SurfaceTypes
{
	public string surfaceName;
	public List<AudioClip> Sounds = new List<AudioClip>();
}
