/*
 * Shows one region's player count as a coloured rich-text line.
 */
using UnityEngine;
using UnityEngine.UI;

public class RegionDataUI : MonoBehaviour {

    public Text noPlayerInRegion;
    public RegionCode regionCode;

    public void SetData(RegionData data)
    {
        string regionName = string.Empty;
        // The label comes from this row's own regionCode, not the data's, and each label ends with
        // a space, so US with 42 players reads "US 42"; an unknown code leaves only the count.
        switch (regionCode)
        {
            case RegionCode.eu:
                regionName = "EU ";
                break;
            case RegionCode.us:
                regionName = "US ";
                break;
            case RegionCode.asia:
                regionName = "Asia ";
                break;
            case RegionCode.jp:
                regionName = "JP ";
                break;
            case RegionCode.au:
                regionName = "AU ";
                break;
        }

        noPlayerInRegion.text = "<color=#DE5901FF>" + regionName + "</color><color=white>" + data.noOfPlayer + "</color>";
    }
}
