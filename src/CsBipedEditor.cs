/*
 * Custom inspector for CsBiped that, on first enable, walks every Transform under the object,
 * assigns hand, head and toe bones by substring match on their names, then calls FindBones on the
 * component. The inspector draws a body image and lays small buttons over it at fixed pixel
 * offsets; clicking one pings the matching bone in the hierarchy. The Show Bones toggle either
 * rebuilds bones through FindBones or destroys every CsBipedBone and clears the array. A menu item
 * adds CsBiped to the selected object, and its validator disables the item when nothing is
 * selected or the component is already there.
 */
using UnityEngine;
using UnityEditor;
using static AntaresGameObjectCustom;

/// <summary>
/// Biped toolers.
/// </summary>
[CustomEditor(typeof (CsBiped))]
public class CsBipedEditor : Editor
{
	/// <summary>
	/// Acts as a "scan done" flag: OnEnable scans bones only while this is null, and OnInspectorGUI
	/// draws nothing until it is set.
	/// </summary>
	public Texture bodyTexture;
	//--------------------------------------------------------------------------------------------
	// vars     
	//--------------------------------------------------------------------------------------------
	CsBiped targetObject;
	SerializedObject serializedObject;

	//--------------------------------------------------------------------------------------------
	// system function      
	//--------------------------------------------------------------------------------------------
	static int w = 339;
	static int h = 341;

	void OnEnable()
	{
		targetObject = target as CsBiped;
		serializedObject = new SerializedObject( target );
		serializedObject.Update();
		// find body
		if( bodyTexture == null)
		{
		    // Assigned before the scan, so the scan runs only while the texture was still unset.
		    bodyTexture = Routines.imageGoldMan;
			string name = "";
			// GetComponentsInChildren also yields the object's own Transform. Hands and head take
			// the last match in traversal order, while each foot keeps its first "Toe0" match
			// because of the null checks, so "Bip01 R Toe01" after "Bip01 R Toe0" is ignored.
			foreach ( Transform child in targetObject.gameObject.GetComponentsInChildren<Transform>())
			{
				name = child.gameObject.name;
				if( name.Contains("R Hand"))
				{
					targetObject.handRight = child;
				}
				else if( name.Contains("L Hand"))
				{
					targetObject.handLeft = child;
				}
				else if( name.Contains(" Head"))
				{
					targetObject.head = child;
				}
				else if( name.Contains("R Toe0") && targetObject.footRight == null)
				{
					targetObject.footRight = child;
				}
				else if( name.Contains("L Toe0") && targetObject.footLeft == null)
				{
					targetObject.footLeft = child;
				}
			}
			// Runs after the slots above are filled.
			targetObject.FindBones();
		}
		serializedObject.ApplyModifiedProperties();
	}

    public override void OnInspectorGUI()
    {
		if( bodyTexture == null)
		{
			return;
		}

		// Old value is kept to detect that the toggle changed during this GUI pass.
		bool showBones = targetObject.showBones;
		targetObject.showBones = GUILayout.Toggle( targetObject.showBones, new GUIContent( "Show Bones", "Show bipeds bones"));
		if( showBones != targetObject.showBones)
		{
			if( targetObject.showBones)
			{
				targetObject.FindBones();
			}
			else
			{
			    // Hiding bones destroys every bone component and drops the array; turning the
			    // toggle on again rebuilds them through FindBones.
			    foreach( CsBipedBone bone in targetObject.bones)
			    {
				    GameObject.DestroyImmediate( bone);
			    }
			    targetObject.bones = null;
			}

            UnityEditor.EditorUtility.SetDirty(targetObject.gameObject);
		}

		// Rect of the toggle just drawn; its width centres the image and its y anchors every
		// button below.
		Rect position = GUILayoutUtility.GetLastRect();

		Routines.DrawHeader( "ANTARES BIPED BODY");

        float middle = position.width / 2.0f;
        float offsetLeft = 170;
		// offsetLeft 170 is about half of w (339), so the box is centred: with width 400, middle
		// is 200 and the image starts at x 30.
		Vector2 point = new Vector2( middle - offsetLeft, position.y + 64);
		Rect rect = new Rect( point.x, point.y, w, h);

		GUI.Box( rect, bodyTexture);

        #region drawing arrows
		EditorGUILayout.BeginHorizontal();

		// Hand buttons share a row 107 px below the image top, 45 px and 279 px from its left
		// edge.
		float handsY = point.y + 107;
		if( targetObject.handRight != null)
		{
			Rect buttonRect = new Rect( point.x + 45, handsY, 15, 15);
			if( GUI.Button( buttonRect, new GUIContent( ":", "Right Hand")))
			{
				EditorGUIUtility.PingObject( targetObject.handRight.gameObject);
			}
		}

		if( targetObject.handLeft != null)
		{
			Rect buttonRect = new Rect( point.x + 279, handsY, 15, 15);
			if( GUI.Button( buttonRect, new GUIContent( ":", "Left Hand")))
			{
				EditorGUIUtility.PingObject( targetObject.handLeft.gameObject);
			}
		}

		// Works out to position.y + 367, while the image spans position.y + 64 to position.y +
		// 405, so the foot buttons sit 38 px above its bottom edge.
		float feetY = (position.y + h - 10) + 36;
		if( targetObject.footRight != null)
		{
			Rect buttonRect = new Rect( middle - 80, feetY, 15, 15);
			if( GUI.Button( buttonRect, new GUIContent( ".", "Right Foot")))
			{
				EditorGUIUtility.PingObject( targetObject.footRight.gameObject);
			}
		}
		if( targetObject.footLeft != null)
		{
			Rect buttonRect = new Rect( middle + 74, feetY, 15, 15);
			if( GUI.Button( buttonRect, new GUIContent( ".", "Left Foot")))
			{
				EditorGUIUtility.PingObject( targetObject.footLeft.gameObject);
			}
		}

		EditorGUILayout.EndHorizontal();

		if( targetObject.head != null)
		{
			// Subtracting half the 15 px button width centres the head button on the middle line.
			Rect buttonRect = new Rect( middle - 7.5f, position.y + 121, 15, 15);
			if( GUI.Button( buttonRect, new GUIContent( "+", "Head")))
			{
					EditorGUIUtility.PingObject( targetObject.head.gameObject);
			}
		}
        #endregion

        // The image and buttons use absolute rects that take no layout space, so this reserves h +
        // 20 = 361 px to keep the footer below them.
        GUILayout.Space(h + 20);

		Routines.DrawFooter();

	}

	//--------------------------------------------------------------------------------------------
	// menu items
	//--------------------------------------------------------------------------------------------
	[MenuItem("Antares/Biped/Add Biped finder module")]
	public static void AddBipedFinder()
	{
		// Selection.activeGameObject is relied on being non-null here; the validator below
		// disables the item otherwise, and this check stops a second CsBiped being added.
		if( Selection.activeGameObject.GetComponent<CsBiped>() != null )
		{
			return;
		}
        Selection.activeGameObject.AddComponent<CsBiped>();
        UnityEditor.EditorUtility.SetDirty(Selection.activeGameObject);
	}

	[MenuItem("Antares/Biped/Add Biped finder module", true)]
	public static bool AddBipedFinderValidate()
	{
		// A Unity object converts to false when it is null or destroyed.
		return Selection.activeGameObject && Selection.activeGameObject.GetComponent<CsBiped>() == null;
	}
}
