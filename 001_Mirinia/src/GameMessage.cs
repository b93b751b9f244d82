/*
 * Shows short text messages in a pool of pre-placed slots. ShowInfo puts the text into the first
 * inactive slot and hides that slot after two seconds, and disabling the component hides every
 * slot. A message is dropped when all slots are busy or this object is inactive in the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameMessage : MonoBehaviour {

	public GameObject[] listOfInfoObject;

	void OnDisable()
	{
		for (int i = 0; i < listOfInfoObject.Length; i++) {
			if(listOfInfoObject[i].activeSelf)
			{
				listOfInfoObject[i].SetActive(false);
			}
		}
	}
	
	public void ShowInfo(string info)
	{
		if(gameObject.activeInHierarchy)
		{
			for (int i = 0; i < listOfInfoObject.Length; i++) {
				if(!listOfInfoObject[i].activeSelf)
				{
					listOfInfoObject[i].SetActive(true);
					Text messageInfo = listOfInfoObject[i].GetComponentInChildren<Text>();
					messageInfo.text = info;
					StartCoroutine("Deactivate",listOfInfoObject[i]);
					break;
				}
			}
		}
	}

	IEnumerator Deactivate(GameObject info)
	{
		yield return new WaitForSeconds (2);
		info.SetActive (false);
	}
}
