using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]

public class TakeYourHandOFF : MonoBehaviour {

	// It may seem stupid to NOT use Start() here or at least use Awake()
	// Well, if you do, the changes aren't executed all the time, usually only when the
	// game exit the "no-playing state". So we'll use this "Make the changes after loaded" strategy.
	public void Start(){
		if (!Application.isPlaying) Reset();
		else RestoreEditing();
	}

	[ContextMenu("Restore Editing Mode")]
	public void RestoreEditing(){

		//restore parent
		this.gameObject.hideFlags = HideFlags.None;

		int nChildren = transform.childCount;
		int i;
		for (i = 0; i < nChildren; ++i) {
			if (transform.GetChild(i).GetComponent<TakeYourHandOFF>())
				transform.GetChild(i).gameObject.GetComponent<TakeYourHandOFF>().RestoreEditing();
		}

	}

	public void Reset () {

		int nChildren = transform.childCount;
		int i;
		for (i = 0; i < nChildren; ++i) {
			if (!transform.GetChild(i).GetComponent<TakeYourHandOFF>()) {
				transform.GetChild(i).gameObject.AddComponent<TakeYourHandOFF>();
			} else { //odd, even if the component is on this script won't take effect when the game is not playing
				transform.GetChild(i).GetComponent<TakeYourHandOFF>().gameObject.hideFlags = HideFlags.HideInHierarchy;
			}
		}

		//hide parent
		this.gameObject.hideFlags = HideFlags.HideInHierarchy;

	}

}
