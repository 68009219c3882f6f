/*
 * Editor menu commands that add a TakeYourHandOFF component to the selected object or call into it
 * across the scene. The per-object commands add the component when it is absent; otherwise they
 * choose RestoreEditing or Reset from the object's hide flags. The bulk commands call one of those
 * two methods on each component found.
 */
using UnityEngine;
using UnityEditor;

[System.Serializable]
public class TakeOffYourHandEditor :MonoBehaviour{
	[MenuItem("Obvobex/Hide or Freez/Freez Object &f")]
	public static void Freez () {
		if (Selection.activeGameObject != null) {
			// The comparison uses UnityEngine.Object's bool conversion, so a missing component
			// reads as false and is then added.
			if (Selection.activeGameObject.GetComponent(typeof(TakeYourHandOFF)) == false) {
				Selection.activeGameObject.AddComponent(typeof(TakeYourHandOFF));
			}
			else {
				TakeYourHandOFF freezer=(TakeYourHandOFF)Selection.activeGameObject.GetComponent(typeof(TakeYourHandOFF));
				
				// Only an exact HideInHierarchy value takes this branch; any other flag
				// combination goes to Reset.
				if (Selection.activeGameObject.hideFlags==HideFlags.HideInHierarchy) {
					freezer.RestoreEditing();
				} else {
					freezer.Reset();
				}
				
			}
		}
	}
	
	[MenuItem ("CONTEXT/Transform/Freez")]
	public static void FreezFromContext(){
		if (Selection.activeGameObject != null) {
			if (Selection.activeGameObject.GetComponent(typeof(TakeYourHandOFF)) == false) {
				Selection.activeGameObject.AddComponent(typeof(TakeYourHandOFF));
			}
			else {
				TakeYourHandOFF freezer=(TakeYourHandOFF)Selection.activeGameObject.GetComponent(typeof(TakeYourHandOFF));
				
				if (Selection.activeGameObject.hideFlags==HideFlags.HideInHierarchy) {
					freezer.RestoreEditing();
				} else {
					freezer.Reset();
				}
				
			}
		}
	}

	
	[MenuItem("Obvobex/Hide or Freez/UnFreez all freezed")]
	[MenuItem ("CONTEXT/Transform/UnFreez all freezed")]
	public static void UnFreezAll(){
		// FindObjectsOfType skips inactive objects, so components on them are not reached.
		TakeYourHandOFF[] freezedlist = (TakeYourHandOFF[])FindObjectsOfType(typeof(TakeYourHandOFF));
		foreach (TakeYourHandOFF obj in freezedlist) {
			obj.RestoreEditing();
		}
	}

	
	[MenuItem("Obvobex/Hide or Freez/Freez all unfreezed")]
	[MenuItem ("CONTEXT/Transform/Freez all unfreezed")]
	public static void FreezAll(){
		TakeYourHandOFF[] freezedlist = (TakeYourHandOFF[])FindObjectsOfType(typeof(TakeYourHandOFF));
		foreach (TakeYourHandOFF obj in freezedlist) {
			obj.Reset();
		}
	}

	
	public void Main(){
	}
}
