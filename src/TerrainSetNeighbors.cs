/*
 * Links this object's Terrain to up to four neighbor terrains, once at Start and, when dinamic is
 * set, on every physics step.
 */
using UnityEngine;

[System.Serializable]
public class TerrainSetNeighbors : MonoBehaviour {

	public Terrain left;
	public Terrain top;
	public Terrain right;
	public Terrain bottom;
	public bool dinamic = false;

	private Terrain terr;

	public void Start () {
		terr = (Terrain)this.GetComponent(typeof(Terrain));
		SetNeoNeighbors();
	}

	public void FixedUpdate () {
		if (dinamic) SetNeoNeighbors();
	}

	[ContextMenu("SetNeoNeighbors")]
	public void SetNeoNeighbors() {
		// Fetches the Terrain here if it is still unset, so the context-menu call works even
		// before Start has run.
		if (terr == null) terr = (Terrain)this.GetComponent(typeof(Terrain));
		terr.SetNeighbors(left, top, right, bottom);
	}

	public void Main() {
		new RequireComponent(typeof(Terrain));
	}

}
