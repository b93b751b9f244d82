/*
 * Component whose Start and Update are both empty, so it has no behaviour.
 */
using UnityEngine;

public class PlayerHealthManager : MonoBehaviour
{
	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
}
