using UnityEngine;

/// <summary>
/// Example script that handles visual item attachments and detachments.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab (or detach, if prefab = null).
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the same prefab again keeps the existing child.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// Any previous child is destroyed before the new one is made. A null prefab only
			// detaches.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform trans = mChild.transform;
				// Parent first, then reset the local values so the child sits exactly at this
				// point with unit scale.
				trans.parent = t;
				trans.localPosition = Vector3.zero;
				trans.localRotation = Quaternion.identity;
				trans.localScale = Vector3.one;
			}
		}
		// Returns null after a detach.
		return mChild;
	}
}
