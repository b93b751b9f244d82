/*
 * Tracks which MapInfo the player picked: the first by default, then whichever toggle turns on
 * last.
 */
using UnityEngine;

public class MapsInfoSelector : MonoBehaviour {

    [SerializeField]
    MapInfo[] mapInfo;
    public MapInfo currentMapInfo;
    private void Awake()
    {
        currentMapInfo = mapInfo[0];
    }
    public void Activate(CustomToogle toogle)
    {
        if (toogle.isOn)
        {
            currentMapInfo = mapInfo[toogle.buttonNo];
        }
    }

}
