/*
 * Sizes a UI crosshair from a weapon accuracy value and the player's state.
 * SetInitialCrossHairSize sets the base size, and SetCrouch and SetZoom shift that base by fixed
 * amounts. UpdateCrossHairSize, called repeatedly, clamps the base plus a per-call accuracy term
 * and eases the RectTransform's sizeDelta toward the result. OnAwake must run first, because it
 * caches the RectTransform that the update writes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossHair : MiriniaMonoBehaviour {
	RectTransform m_RectTransform;
	public float minCrossHairSize;
	public float maxCrossHairSize;
	float originalCrossHairSize;
	float crossHairSize;
	float currentCrossHairSize;
	[SerializeField]
	float walkCrossHair;
	[SerializeField]
	float crouchCrossHair;
	[SerializeField]
	float zoomCrossHair;
	float currentCrossHairScale;
	[SerializeField]
	float lerpSpeed;
	[SerializeField]
	Image[] crossHairImages;

	public void OnAwake()
	{
		m_RectTransform = Transform.GetComponent<RectTransform> ();
		Enable (true);
	}

	public void SetInitialCrossHairSize(float accuracy)
	{
		// Higher accuracy gives a smaller base: accuracy 40 yields 110.
		originalCrossHairSize = 150f - accuracy;
		currentCrossHairSize = crossHairSize = originalCrossHairSize;
	}

	void SetSize(RectTransform trans, Vector2 newSize)
	{
		Vector2 oldSize = trans.rect.size;
		Vector2 deltaSize = newSize - oldSize;
		// Keeps the pivot point fixed. With pivot 0.5 and 20 extra width, offsetMin.x moves left
		// 10 and offsetMax.x moves right 10.
		trans.offsetMin = trans.offsetMin - new Vector2(deltaSize.x * trans.pivot.x, deltaSize.y * trans.pivot.y);
		trans.offsetMax = trans.offsetMax + new Vector2(deltaSize.x * (1f - trans.pivot.x), deltaSize.y * (1f - trans.pivot.y));
	}

	void SetWidth(RectTransform rectTrans, float newSize)
	{
		SetSize(rectTrans, new Vector2(newSize, rectTrans.rect.size.y));
	}
	
	void SetHeight(RectTransform rectTrans, float newSize)
	{
		SetSize(rectTrans, new Vector2(rectTrans.rect.size.x, newSize));
	}

	public void UpdateCrossHairSize(float accuracy, Vector3 movement)
	{
		if (GameObject.activeSelf) {
			// Example: a base of 110 and accuracy 20 with limits 50..200 give 130. The clamp comes
			// before the walk spread is added, so a moving crosshair can exceed maxCrossHairSize.
			crossHairSize = Mathf.Clamp (currentCrossHairSize + accuracy, minCrossHairSize, maxCrossHairSize);

			Vector2 size = new Vector2 (crossHairSize, crossHairSize);
			if (movement.magnitude > 0f) {
				size += Vector2.one * walkCrossHair;
				// Each frame covers the fraction deltaTime*lerpSpeed of the remaining gap, so the
				// size eases in. A factor of 1 or more snaps straight to the target.
				m_RectTransform.sizeDelta = Vector2.Lerp (m_RectTransform.sizeDelta, size, Time.deltaTime * lerpSpeed);
			} else {
				m_RectTransform.sizeDelta = Vector2.Lerp (m_RectTransform.sizeDelta, size, Time.deltaTime * lerpSpeed);
			}
		}
	}

	public void SetCrouch(bool isCrouch)
	{
		// Crouching adds crouchCrossHair and standing removes it, so calls must alternate to keep
		// the base balanced.
		if(!isCrouch)
		{
			currentCrossHairSize -= crouchCrossHair;
		}
		else
		{
			currentCrossHairSize +=crouchCrossHair;
		}
	}

	public void SetZoom(bool isZoom)
	{
		if(isZoom)
		{
			currentCrossHairSize +=zoomCrossHair;
		}
		else
		{
			currentCrossHairSize -=zoomCrossHair;
		}
	}

	/// <summary>
	/// Only the Image components are toggled. The GameObject stays active, so UpdateCrossHairSize
	/// keeps resizing while the crosshair is hidden.
	/// </summary>
	public void Enable(bool isEnable)
	{
		for (int i = 0; i < crossHairImages.Length; i++) {
			crossHairImages[i].enabled = isEnable;
		}
	}
}
