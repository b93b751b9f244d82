/*
 * Photon hooks: IPunObservable reads or writes state through a PhotonStream, and IPunPrefabPool
 * supplies instantiation and destruction for prefab ids.
 */
using UnityEngine;

public interface IPunObservable
{
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

public interface IPunPrefabPool
{
	GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);
	void Destroy(GameObject gameObject);
}
