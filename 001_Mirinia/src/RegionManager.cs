/*
 * Fetches per-region player counts from the game server each time the object is enabled and shows
 * them in the RegionDataUI rows. The reply is decrypted and parsed as JSON into ServerRegionData.
 * Its list is copied into serverRegionDataList, which SetData then spreads over the rows by region
 * code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

[System.Serializable]
public class RegionData
{
    public RegionCode regionCode;
    public int noOfPlayer;
}

[System.Serializable]
public class ServerRegionDataList
{
    public bool isShowData;
    public RegionData[] regionsList = new RegionData[5];
}

public class ServerRegionData
{
    public string error;
    public ServerRegionDataList data;
}

public class RegionManager : MonoBehaviour {

    [SerializeField]
    public ServerRegionDataList serverRegionDataList;
    public RegionDataUI[] regionDataUI;

    private void OnEnable()
    {
        StartCoroutine(LoadRegionData());
    }

    IEnumerator LoadRegionData()
    {
        WWW www = new WWW("http://game-server.example/api/v1/region/get");
        yield return www;
        // On a request error nothing changes and the rows keep their old text.
        if (www.error == null)
        {
            ServerRegionData data = JsonConvert.DeserializeObject<ServerRegionData>(UnityUtility.DecryptData(www.text));
            // Only an error equal to string.Empty replaces the list; any other value, null
            // included, keeps the previous list, though SetData still runs.
            if(data.error == string.Empty)
            {
                serverRegionDataList = data.data;
            }

            SetData();
        }
        yield return null;
    }

    public void SetData()
    {
        if(serverRegionDataList.regionsList == null)
        {
            return;
        }
        for (int i = 0;i < serverRegionDataList.regionsList.Length; i++)
        {
            // Each entry goes to the row for its own regionCode, so the server may send regions in
            // any order, but regionDataUI must be ordered by RegionCode.
            switch (serverRegionDataList.regionsList[i].regionCode)
            {
                case RegionCode.eu:
                    regionDataUI[(int)RegionCode.eu].SetData(serverRegionDataList.regionsList[i]);
                    break;
                case RegionCode.us:
                    regionDataUI[(int)RegionCode.us].SetData(serverRegionDataList.regionsList[i]);
                    break;
                case RegionCode.asia:
                    regionDataUI[(int)RegionCode.asia].SetData(serverRegionDataList.regionsList[i]);
                    break;
                case RegionCode.jp:
                    regionDataUI[(int)RegionCode.jp].SetData(serverRegionDataList.regionsList[i]);
                    break;
                case RegionCode.au:
                    regionDataUI[(int)RegionCode.au].SetData(serverRegionDataList.regionsList[i]);
                    break;
            }
        }
    }
}
