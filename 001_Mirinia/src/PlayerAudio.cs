/*
 * Asset holding per-surface walk and jump sounds plus zoom and crouch clips.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerAudio : ScriptableObject {
    public List<SurfaceTypes> walkSounds;
    public List<SurfaceTypes> jumpSounds;
    public AudioClip zoomIn;
    public AudioClip zoomOut;
    public AudioClip crouch;
}
