/*
 * Replaces the Transform inspector. It edits position, rotation and scale with scene undo, then
 * offers a foldout of tools for click-to-place, random offsets and angles, parenting, hiding and a
 * clone "brush". OnInspectorGUI and MoreOptions set the flags setPosition and selectedIsBrush,
 * which OnSceneGUI reads on later scene events. The brush state sits in static fields: MoreOptions
 * and CloneObjectsToBrush fill them, and OnSceneGUI uses them to drop the clones onto hit geometry
 * and to copy them on a click. The nested Routines class lazily loads textures, draws credits,
 * headers and footers, and hosts the menu commands.
 */
using UnityEngine;
using UnityEditor;
using System.IO;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// All for Game Objects in inspector
/// </summary>
[CustomEditor(typeof(Transform))]
public class AntaresGameObjectCustom : Editor
{
	/// <summary>
	/// Set once in OnEnable from target; every drawing and scene handler below reads and moves this
	/// transform.
	/// </summary>
	private Transform targetTransform;
	/// <summary>
	/// Controller to send objects for view in the Window
	/// </summary>
	public static GameObject addonController;
	/// <summary>
	/// Built in OnEnable. OnInspectorGUI refreshes it after an edit and applies it only once the
	/// one-second throttle allows.
	/// </summary>
	protected SerializedObject serializedObj;

	/// <summary>
	/// Credit text shown under the title: a fixed prefix joined to the year read from the clock
	/// when the class is first initialized.
	/// </summary>
	public static readonly string currentYear = "2009 - " + DateTime.Now.Year;
	/// <summary>
	/// Static, so it is shared by all open inspectors. It is set by any field change so that only
	/// the first change before an apply registers an undo, and it is cleared when the throttled
	/// apply runs.
	/// </summary>
	public static bool update;
	/// <summary>
	/// Counted with GetComponentsInChildren&lt;Transform&gt;, which includes the object's own
	/// transform, so the label subtracts one.
	/// </summary>
	protected int childsCount;
	protected MeshFilter meshFilter;
	/// <summary>
	/// Per-inspector foldout state, seeded from openAllMoreOptions when the inspector is enabled.
	/// </summary>
	protected bool moreOptions;

	/// <summary>
	/// While non-null, each inspector draw pulls the selection back to this object and keeps curve
	/// point creation on; setting addCurvePointsDeactivate releases it on the next draw.
	/// </summary>
	public static GameObject addCurvePointsActivated = null;//из Bezier controlle
	public static bool addCurvePointsDeactivate = false;
		

	//----------------------------More options
	protected bool setPosition;
	/// <summary>
	/// Static, so a true value makes every newly enabled inspector open the More options foldout.
	/// </summary>
	protected static bool openAllMoreOptions;
	/// <summary>
	/// Width of the random-offset box along X, paired with zSide; each offset stays within half of
	/// it on either side.
	/// </summary>
	protected float xSide;
	protected float zSide;
	/// <summary>
	/// The axis toggles drive both buttons: Random Angles rotates around the checked axes, and Set
	/// angles to 0 zeroes only the checked axes.
	/// </summary>
	protected bool xRandomAngle;
	protected bool yRandomAngle;
	protected bool zRandomAngle;

	/// <summary>
	/// Static, so the brush stays active across inspector instances until Make Brush! is pressed
	/// again.
	/// </summary>
	protected static bool selectedIsBrush = false;			//selected objects will be made as brush
	/// <summary>
	/// Average world position of the selection when the brush is made; the brush parent starts
	/// there.
	/// </summary>
	protected Vector3 selectedCenterPosition;
	/// <summary>
	/// Root of all brush clones, the decal and brushEmptyObj. It follows the mouse hit point and is
	/// destroyed when the brush is turned off.
	/// </summary>
	protected static GameObject brushParent;
	protected static List<GameObject> brushChilds = new List<GameObject>();		//parent objects of brush childs
	protected static GameObject brushEmptyObj;			//to not select childs of brushParent
	protected static AntaresDecal.Decal brushDecal;			//decal to show where will be the objects placed
	/// <summary>
	/// Keyed by clone. It holds entries only for source objects that had a parent, and painted
	/// copies are placed under that parent.
	/// </summary>
	protected static Hashtable brushObjParents = new Hashtable();		// will store parents of selected objects
	/// <summary>
	/// Stop too many updates
	/// </summary>
	protected float lastEditingTime;


	/// <summary>
	/// Fade-in for the icon. It rises by 0.02 per draw while below 1, so the fade takes about fifty
	/// inspector draws.
	/// </summary>
	private float alpha;
	/// <summary>
	/// Added to the hit point when the decal is moved; it stays (0,0,0) unless assigned.
	/// </summary>
	private Vector3 decalYShift;		//to decal size steps
	/// <summary>
	/// Recorded on a middle-button press. A non-zero value lets the following release move the
	/// scene pivot.
	/// </summary>
	private Vector3 scenePivot;
	/// <summary>
	/// Opened by Routines.GetNewVersion.
	/// </summary>
	public static readonly string AntaresLoadUrl = "http://guild.antares.example/index.php/en/component/content/article/18.html";
	
	/// <summary>
	/// When script OnEnable()
	/// </summary>
	void OnEnable()
	{
		// A new inspector starts with the foldout open if the shared toggle is set.
		moreOptions = openAllMoreOptions;

		targetTransform = target as Transform;
		serializedObj = new SerializedObject(target);
		childsCount = 0;
		// This includes the root itself: an object with two direct children and no grandchildren
		// gives 3.
		childsCount = targetTransform.gameObject.GetComponentsInChildren<Transform>().Length;
		meshFilter = targetTransform.gameObject.GetComponent<MeshFilter>();
		// Clears any pending change and stamps the time, so the first apply in this inspector
		// waits at least one second.
		update = false;
		lastEditingTime = (float)EditorApplication.timeSinceStartup;
	}
	
	/// <summary>
	/// Controller init and add to scene
	/// </summary>
	public static void InitController()
	{
		// StartAssetEditing is paired with StopAssetEditing at the end to batch any asset work
		// done while the controller is created.
		AssetDatabase.StartAssetEditing();
		// Reuses a controller already in the scene. Only when none exists does
		// AntaresAddonController.InitController create one; otherwise the found one is stored as
		// its static instance.
		AntaresAddonController init = FindObjectOfType(typeof(AntaresAddonController)) as AntaresAddonController;
		if (init == null)
		{
			init = AntaresAddonController.InitController();
		}
		else
		{
			AntaresAddonController.thisScript = init;
		}
		SerializedObject _serializedObj = new SerializedObject(init);
		_serializedObj.Update();
			// Keeping the controller's GameObject lets the Add button skip this whole routine
			// afterwards.
			addonController = init.gameObject;

		_serializedObj.ApplyModifiedProperties();

		AssetDatabase.StopAssetEditing();
	}

	/// <summary>
	/// Inspector draw
	/// </summary>
	public override void OnInspectorGUI()
	{
		// First of two increments per draw; the second, before the icon is drawn, also applies the
		// alpha.
		if(alpha < 1)
		{
			alpha += 0.01f;
		}

		// Curve point mode: either the pending deactivation request is consumed, or selection
		// focus is forced back to the curve object so points keep being added.
		if(addCurvePointsActivated != null && addCurvePointsActivated.transform != targetTransform.gameObject)
		{
			AntaresBezierController bCon = addCurvePointsActivated.GetComponent<AntaresBezierController>();
			
			if(addCurvePointsDeactivate)
			{
				addCurvePointsActivated = null;
				if(bCon != null)
				{
					AntaresCurveEditor.createPoints = false;
				}
				addCurvePointsDeactivate = false;
			}
			else
			{
				if(addCurvePointsActivated != null)
				{
					// Reselecting the curve object every draw keeps it active even if the user
					// clicks elsewhere.
					Selection.activeGameObject = addCurvePointsActivated;
				}
				if(bCon != null)
				{
					AntaresCurveEditor.createPoints = true;
				}
			}
		}

				// Edited in local space, so the field shows and sets the offset from the parent
				// rather than the world position.
				Vector3 locPos = targetTransform.localPosition; //fix for changed parent's position

				// Position
				locPos = EditorGUILayout.Vector3Field("Position", locPos);

			if (targetTransform.localPosition != locPos)
			{
				// Only the first change since the last apply registers a scene undo; update then
				// suppresses further registrations until the throttled apply.
				if (!update)
				{
					Undo.RegisterSceneUndo("Transform Change");
				}
				targetTransform.localPosition = locPos;
				update = true;
			}

							// Rotation
				if (targetTransform.parent != null)
				{
					// Child objects edit local Euler angles; root objects use world rotation,
					// which is the same space for them.
					Quaternion locRot = targetTransform.localRotation;
					Vector3 locEulerRot = locRot.eulerAngles;
					Vector3 newRot = EditorGUILayout.Vector3Field("Rotation", locEulerRot);

					if (locEulerRot != newRot)
					{
						if (!update)
						{
							Undo.RegisterSceneUndo("Transform Change");
						}
						// Resetting to identity before Rotate(newRot) applies the typed angles to
						// a clean orientation instead of adding them to the previous rotation.
						targetTransform.localRotation = Quaternion.identity;
						targetTransform.Rotate(newRot);
						update = true;
					}
				}
				else
				{
					// A root has no parent, so world rotation is shown directly.
					Vector3 rot = targetTransform.rotation.eulerAngles;
					Vector3 newRot = EditorGUILayout.Vector3Field("Rotation", rot);

					if (rot != newRot)
					{
						if (!update)
						{
							Undo.RegisterSceneUndo("Transform Change");
						}
						//exterminate bug with clone obj
						targetTransform.rotation = Quaternion.identity;
						targetTransform.Rotate(newRot);
						update = true;
					}
				}
		// Any exception raised while drawing or applying the scale field is swallowed, so the rest
		// of the inspector still draws.
		try
		{
			Vector3 locScale = targetTransform.localScale;
			// Scale
				locScale = EditorGUILayout.Vector3Field("Scale", locScale);

				if (locScale != targetTransform.localScale)
				{
					if (!update)
					{
						Undo.RegisterSceneUndo("Transform Change");
					}
					targetTransform.localScale = locScale;
					update = true;
				}
		}
		catch
		{}

				// Refreshes the serialized copy from the transform whenever something changed
				// during this draw.
				if (update)
				{
					serializedObj.Update();
				}

				// Minus one removes the object itself from the count: an object with two children
				// shows 2.
				GUILayout.Label("Total Childs Count : " + (childsCount - 1));

				// Addon
				GUI.enabled = targetTransform.gameObject.GetComponent<AntaresAddon>() == null;
				// The button is disabled once an AntaresAddon exists. It adds one unless the
				// object carries the controller, then creates a controller if none is known yet.
				if (GUILayout.Button(new GUIContent("Add Antares Addon", "Will add Antares Addon to this Object."), EditorStyles.miniButton, GUILayout.Width(128)))
				{
					GameObject obj = targetTransform.gameObject;
					AntaresAddon antaresAddon = obj.GetComponent<AntaresAddon>();
					if (antaresAddon == null && obj.GetComponent<AntaresAddonController>() == null)
					{
						obj.AddComponent<AntaresAddon>();
						EditorUtility.SetDirty(target);
					}
					// Static fields reset when the editor reloads scripts, so InitController first
					// searches the scene before creating a new controller.
					if (addonController == null)	//there is no controller
					{
						InitController();
					}
				}
				GUI.enabled = true;	
				// Anchors the credits 84 px and the icon 15 px to the right of the last laid-out
				// control, both raised 20 px.
				Rect lastRect = GUILayoutUtility.GetLastRect();
		Rect rect = new Rect(lastRect.xMax + 84, lastRect.y - 20, 100, 32);
		AntaresGameObjectCustom.Routines.ShowCredits(rect);
		// The alpha affects only the icon drawn next; the colour is reset to white right after.
		if(alpha < 1)
		{
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			alpha += 0.01f;
		}
		GUIStyle addonStyle = GUIStyle.none;
		Rect imgRect = new Rect(lastRect.xMax + 15, lastRect.y - 20, 64, 64);
		addonStyle.Draw(imgRect, Routines.imageIcon, false, false, false, false);
		GUI.color = Color.white;
				//Antaes Option : moreOptions toggle
				GUILayout.Label("More Antares options : ");
				// The foldout has an empty label because the label above names it.
				moreOptions = EditorGUILayout.Foldout(moreOptions,"");
					
					if (moreOptions)
					{
						// More menu
						MoreOptions();
					}

				// Throttle: within one second of the last apply the method returns with the change
				// still pending. For example, after an apply at 10.0 s, a change at 10.4 s returns
				// early, and a draw at 11.2 s applies it, clears update, stamps 11.2 s and
				// registers an undo.
				if (update)
				{
					if (lastEditingTime + 1 > EditorApplication.timeSinceStartup)
					{
						return;
					}
					serializedObj.ApplyModifiedProperties();
					update = false;
					lastEditingTime = (float)EditorApplication.timeSinceStartup;
					Undo.RegisterSceneUndo("Transform Change");
				}
	}

	/// <summary>
	/// Draw of lower side in inspector "Hide/UnHide" on buttons
	/// </summary>
	private void HideUnhide()
	{
		// Toggles the addon's hideInHierarchy mark, adding an AntaresAddon if needed, and sets the
		// object's hideFlags to match.
		GUILayout.BeginHorizontal();
		AntaresAddon antAddon = targetTransform.gameObject.GetComponent<AntaresAddon>();
		if (GUILayout.Button(new GUIContent("Hide in Hierarchy", "Hide this object in Hierarchy.\nYou can unhide it from Antares Menu."), EditorStyles.miniButton, GUILayout.Width(128)))
		{
			if (antAddon == null)
			{
				antAddon = targetTransform.gameObject.AddComponent<AntaresAddon>();
			}
			if (!antAddon.hideInHierarchy)
			{
				antAddon.hideInHierarchy = true;
				targetTransform.gameObject.hideFlags = HideFlags.HideInHierarchy;
			}
			else
			{
				antAddon.hideInHierarchy = false;
				antAddon.gameObject.hideFlags = HideFlags.None;
			}
			// Marks the object dirty so the new hide state is saved with the scene.
			EditorUtility.SetDirty(targetTransform.gameObject);
		}
		if (antAddon != null)
		{
			// A disabled toggle is a read-only indicator of the stored hide mark.
			GUI.enabled = false;
			GUILayout.Toggle(antAddon.hideInHierarchy, "");
			GUI.enabled = true;
		}
		GUILayout.EndHorizontal();
	}

	/// <summary>
	/// More options for transform GUI Buttons
	/// </summary>
	private void MoreOptions()
	{
		// Enabled only while the inspected transform is the active selection, because the next
		// scene click moves targetTransform. The colour highlights the button while placement is
		// armed.
		GUI.enabled = Selection.activeTransform == targetTransform;
		if(setPosition)
		{
			GUI.color = AntaresEdWindow.colorSelected;
		}
		if (GUILayout.Button(new GUIContent("Set Position", "Set position by mouse click"), EditorStyles.miniButton, GUILayout.Width(128)))
		{
			setPosition = !setPosition;
		}
		GUI.color = Color.white;
		GUI.enabled = true;

		// Snapshot of the selection count; the loops below walk Selection.gameObjects by index.
		int selected = Selection.gameObjects.Length;

		EditorGUILayout.BeginHorizontal();

		//Random position
		if (GUILayout.Button(new GUIContent("Random Position", "Set random position near current position"), EditorStyles.miniButton, GUILayout.Width(128)))
		{
			for (int i = 0; i < selected; i++)
			{
				Transform t = Selection.gameObjects[i].transform;
				Vector3 curPos = t.position;
				// The offset lies in the XZ plane only. For example, xSide 4 and zSide 2 give x in
				// [-2,2] and z in [-1,1], while y is unchanged.
				Vector3 randVect = new Vector3(UnityEngine.Random.Range(-xSide * 0.5f, xSide * 0.5f), 0, UnityEngine.Random.Range(-zSide * 0.5f, zSide * 0.5f));
				t.position = curPos + randVect;
			}
		}
		GUILayout.Label(new GUIContent("x:", "X side of spreading"), GUILayout.Width(40));
		xSide = EditorGUILayout.FloatField(xSide, GUILayout.Width(40));
		GUILayout.Label(new GUIContent("z:", "Z side of spreading"), GUILayout.Width(40));
		zSide = EditorGUILayout.FloatField(zSide, GUILayout.Width(40));
		EditorGUILayout.EndHorizontal();


		EditorGUILayout.BeginHorizontal();
			//axes rotation global toggles and method
		float randomXAngle = 0f;
		float randomYAngle = 0f;
		float randomZAngle = 0f;
		if (GUILayout.Button(new GUIContent("Random Angles", "Set random Angles"), EditorStyles.miniButton, GUILayout.Width(128)))
		{
			for (int i = 0; i < selected; i++)
			{
				if (xRandomAngle)
				{
					// Both arguments are ints, so the integer overload is used and each angle is a
					// whole number from 0 to 359.
					randomXAngle = UnityEngine.Random.Range(0, 360);
				}
				if (yRandomAngle)
				{
					randomYAngle = UnityEngine.Random.Range(0, 360);
				}
				if (zRandomAngle)
				{
					randomZAngle = UnityEngine.Random.Range(0, 360);
				}											//if -False, then won't rotate
				// Rotate adds to the current local rotation rather than replacing it.
				Selection.gameObjects[i].transform.Rotate(randomXAngle, randomYAngle, randomZAngle, Space.Self);
			}
		}
		// Zeroes only the checked axes and keeps the others from the world Euler angles. For
		// example, with only y checked, (10,45,0) becomes (10,0,0).
		if (GUILayout.Button(new GUIContent("Set angles to 0", "Set angles to 0"), EditorStyles.miniButton, GUILayout.Width(128)))
		{
			for (int i = 0; i < selected; i++)
			{
				Quaternion q = Selection.gameObjects[i].transform.rotation;
				Vector3 eulerAngles = Vector3.zero;
				if (!xRandomAngle)
				{
					eulerAngles.x = q.eulerAngles.x;
				}
				if (!yRandomAngle)
				{
					eulerAngles.y = q.eulerAngles.y;
				}
				if (!zRandomAngle)
				{
					eulerAngles.z = q.eulerAngles.z;
				}
				Selection.gameObjects[i].transform.eulerAngles = eulerAngles;
			}
		}
		xRandomAngle = GUILayout.Toggle(xRandomAngle, new GUIContent(":x", "Random angle around X axe"));
		yRandomAngle = GUILayout.Toggle(yRandomAngle, new GUIContent(":y", "Random angle around Y axe"));
		zRandomAngle = GUILayout.Toggle(zRandomAngle, new GUIContent(":z", "Random angle around Z axe"));

			EditorGUILayout.EndHorizontal();

		selected = Selection.gameObjects.Length;
		// Parenting needs at least two selected objects.
		GUI.enabled = selected > 1;
		if (GUILayout.Button(new GUIContent("Parent All Selected", "Will parent all selected objects to new one."), EditorStyles.miniButton, GUILayout.Width(128)))
		{
			Routines.MenuAddParent();
		}

		//parent and make empty obj
		EditorGUILayout.BeginHorizontal();
		// Needs a MeshFilter because the new parent is placed at the mesh bounds centre, converted
		// from local to world space by TransformPoint.
		GUI.enabled = meshFilter != null;
		if (GUILayout.Button("Create Empty Parent", EditorStyles.miniButton, GUILayout.Width(128)))
		{
			GameObject empty = new GameObject(targetTransform.gameObject.name + "_parent");
			empty.transform.position = targetTransform.TransformPoint(meshFilter.sharedMesh.bounds.center);
			targetTransform.parent = empty.transform;
			Undo.RegisterSceneUndo("Create Empty Parent");
		}
		HelpButton("Create Empty Parent","Will create an empty object in the mesh center of the selected object and will parent this selected object to the new one created.");
		GUI.enabled = true;
		EditorGUILayout.EndHorizontal();

		//SUPERbrush
		if(selectedIsBrush)
		{
			GUI.color = AntaresEdWindow.colorSelected;
		}
		// Toggles the brush. Turning it on builds a parent at the selection's average position,
		// clones the selection under it and sizes a decal; turning it off destroys that parent
		// together with its children.
		if(GUILayout.Button("Make Brush!"))
		{
			selectedIsBrush = !selectedIsBrush;

			if(selectedIsBrush)
			{
				Undo.RegisterSceneUndo("Create a Super Brush");
				// Selection moves to brushEmptyObj next. Forcing the shared foldout open makes
				// that object's inspector show this button again so the brush can be switched off.
				openAllMoreOptions = true;
				//Create Parent Brush Obj
				brushParent = new GameObject("BrushParent");
				selectedCenterPosition = Vector3.zero;
				int selectedCount = Selection.gameObjects.Length;
				//Find pivot position
				for(int i = 0;i < selectedCount;i++)
				{
					selectedCenterPosition += Selection.gameObjects[i].transform.position;
				}
				// Average of the positions. For example, objects at (0,0,0) and (4,0,2) give a
				// pivot at (2,0,1).
				selectedCenterPosition = selectedCenterPosition/selectedCount;
				//Set pivot position
				brushParent.transform.position = selectedCenterPosition;
				//Clone selected objects
				CloneObjectsToBrush();

				//Create Decal
				float dist = 1.0f;		//Distance between childs => Decal size
				//Find Max distance between childs
				Renderer[] renderers = brushParent.GetComponentsInChildren<Renderer>();
				// Finds the largest distance from the pivot to any renderer, with a floor of 1
				// unit.
				foreach(Renderer r in renderers)
				{
					if(Vector3.Distance(brushParent.transform.position, r.transform.position) > dist)
					{
						dist = Vector3.Distance(brushParent.transform.position, r.transform.position);
					}
				}
				
				// The decal size scales the farthest distance by 1.5: a renderer 4 units out gives
				// 6.
				brushDecal = AntaresDecal.CreateShablon(128, dist * 1.50f);
				// Parenting the decal under the brush makes it follow the brush and be destroyed
				// with it.
				brushDecal.decalTransform.parent = brushParent.transform;
			}
			else
			{
				// The static lists keep their old entries, but nothing reads them while
				// selectedIsBrush is false, and the next CloneObjectsToBrush clears them.
				DestroyImmediate(brushParent);
			}
		}
		GUI.color = Color.white;
		//Hide/UnHide buttons
		HideUnhide();
		//Foldout toggle
		openAllMoreOptions = GUILayout.Toggle(openAllMoreOptions, new GUIContent(" : Expend More Options", "Open this foldout in all inspectors"));
	}

	/// <summary>
	/// Will create copy of the selected objects as childs of brushParent
	/// </summary>
	protected void CloneObjectsToBrush()
	{
		// Both collections are cleared first so a new brush never mixes with clones from an
		// earlier one.
		int selected = Selection.gameObjects.Length;
		brushChilds.Clear();
		brushObjParents.Clear();
		for (int i = 0; i < selected; i++)
		{
			Undo.RegisterSceneUndo("Create Super Brush");
			GameObject cur = Selection.gameObjects[i];
			// A non-null prefab parent means the source is a prefab instance. InstantiatePrefab
			// keeps the clone linked to that prefab, while plain Instantiate makes an unlinked
			// copy.
			UnityEngine.Object parentObject = EditorUtility.GetPrefabParent(cur);
			GameObject newObj = null;
			//Instatiate Object
			if (parentObject != null)	//is Prefab
			{
				newObj = EditorUtility.InstantiatePrefab(parentObject) as GameObject;
				newObj.transform.position = cur.transform.position;
				newObj.transform.rotation = cur.transform.rotation;
				newObj.transform.parent = brushParent.transform;
			}
			else
			{
				newObj = Instantiate(cur, cur.transform.position, cur.transform.rotation) as GameObject;
				newObj.transform.parent = brushParent.transform;
			}
			brushChilds.Add(newObj);
			if (cur.transform.parent != null)
			{
				// Keys are freshly created clones, so Hashtable.Add never meets a duplicate. Only
				// sources with a parent get an entry.
				brushObjParents.Add(newObj, cur.transform.parent.gameObject);
			}
		}
		brushEmptyObj = new GameObject("brushEmptyObj");
		// An empty child parked far away becomes the selection, so the brush keeps its inspector
		// while clicks in the scene do not select a clone. It is destroyed with brushParent.
		brushEmptyObj.transform.position = new Vector3(100000f, 100000f, 100000f);
		brushEmptyObj.transform.parent = brushParent.transform;
		Selection.activeGameObject = brushEmptyObj;
	}

	/// <summary>
	/// Runs camera alignment first, then one-shot click placement, then the brush, on every scene
	/// event.
	/// </summary>
	private void OnSceneGUI()
	{
		AlignCamera();
		//Reposition objects :: set position
		if (setPosition)		//toggled on inspector
		{
			Event current = Event.current;			//current toggles
			// Acts only on a mouse press. RaySnap returns null when the ray hits nothing, and the
			// method then returns.
			if (current.type == EventType.mouseDown)
			{
				Ray mouseRay = HandleUtility.GUIPointToWorldRay(Event.current.mousePosition);
				if (HandleUtility.RaySnap(mouseRay) == null)
				{
					return;
				}
				RaycastHit hit = (RaycastHit)HandleUtility.RaySnap(mouseRay);
				if (hit.transform != null)
				{
					Undo.RegisterSceneUndo("Set position by mouse click");
					targetTransform.position = hit.point;
					// One-shot: placement turns itself off after a single successful click.
					setPosition = false;
					//select
					if (targetTransform.root == null)
					{
						Selection.activeObject = targetTransform.gameObject;
					}
					else
					{
						Selection.activeObject = targetTransform.root.gameObject;
					}
				}
			}
		}

		//--------------------------------------- Super Brush
		if(selectedIsBrush)
		{
			//Move super brush
			Event current = Event.current;
			// Runs on every scene event, not only on clicks, so the brush follows the cursor
			// continuously.
			Ray mouseRay = HandleUtility.GUIPointToWorldRay(Event.current.mousePosition);
			
			RaycastHit hit;
			// Any failure in the snap is swallowed and this event is skipped.
			try
			{
				if(HandleUtility.RaySnap(mouseRay) == null)
				{
					return;
				}
				hit = (RaycastHit)HandleUtility.RaySnap(mouseRay);
			}
			catch
			{
				return;
			}

			if (hit.transform != null)
			{
				//Move parent obj
				brushParent.transform.position = hit.point;
				//Move childs
				int loopsCount = brushChilds.Count;
				for(int i = 0;i < loopsCount;i++)
				{
					GameObject curChild = brushChilds[i];
					// Deactivating the child disables its own collider, so the downward ray hits
					// the ground beneath rather than the child.
					curChild.active = false;
					try
					{
						Vector3 pos = curChild.transform.position;
						Vector3 YHeightHelp = new Vector3(0f, 50.0f, 0f);
						RaycastHit objhit;
						// The ray starts 50 units above the child and reaches 100 units down. A
						// child at y=2 is tested from y=52 down to y=-48; with no hit it keeps its
						// position.
						if (Physics.Raycast(pos + YHeightHelp, Vector3.down, out objhit, 100.0f))
						{
							curChild.transform.position = objhit.point;
						}
					}
					catch
					{}
					curChild.active = true;
				}
				
				// Paint objects
				if(current.type == EventType.mouseDown)
				{
					// On a press, each brush child is duplicated at its current pose, linked to
					// its prefab when the child is, and placed under the parent its source had.
					Undo.RegisterSceneUndo("Place objects by Super Brush");
					//Clone childs
					for(int i = 0;i < loopsCount;i++)
					{
						GameObject curChild = brushChilds[i];
						GameObject newObj = null;
						UnityEngine.Object parentObject = EditorUtility.GetPrefabParent(curChild);
						GameObject newParent = null;
						// The check is needed because only clones whose source had a parent are
						// keys.
						if(brushObjParents.ContainsKey(curChild))
						{
							newParent = brushObjParents[curChild] as GameObject;
						}

						if (parentObject != null)	//is Prefab
						{
							newObj = EditorUtility.InstantiatePrefab(parentObject) as GameObject;
							newObj.transform.position = curChild.transform.position;
							newObj.transform.rotation = curChild.transform.rotation;
							if(newParent != null)
							{
								newObj.transform.parent = newParent.transform;
							}
						}
						else
						{
							newObj = Instantiate(curChild, curChild.transform.position, curChild.transform.rotation) as GameObject;
							if (newParent != null)
							{
								newObj.transform.parent = newParent.transform;
							}
						}
					}
				}

				//Reset pointer Selection object (so you won't select clones)
				Selection.activeGameObject = brushEmptyObj;
				// The decal follows the hit point plus decalYShift and is redrawn as a circle.
				if (brushDecal != null)
				{
					brushDecal.decalTransform.position = hit.point + decalYShift;// when curve moves
					AntaresDecal.DrawCircle(brushDecal, 500f, 1000f);
				}
			}

		}
	}

	public void AlignCamera()
	{

		// A middle-button press frames the selection and records the target's position; on release
		// the pivot moves to the target only if that recorded value is non-zero.
		if ((Event.current.type == EventType.mouseDown) && (Event.current.button == 2))
		{
			SceneView.current.FrameSelected();
			scenePivot = targetTransform.position;
		}

		if ((Event.current.type == EventType.mouseUp) && (Event.current.button == 2) && (scenePivot != Vector3.zero))
		{
			SceneView.current.pivot = targetTransform.position;
		}
	}

	/// <summary>
	/// Help button that shows a dialog with the hint
	/// </summary>
	public static void HelpButton(string title, string hint)
	{
		// Forces GUI.enabled on so Help stays clickable inside a disabled section, and leaves it
		// on afterwards.
		GUI.enabled = true;
		if (GUILayout.Button("Help", EditorStyles.miniButton, GUILayout.Width(64)))
		{
			EditorUtility.DisplayDialog(title, hint, "OK");
		}
	}
	

	/// <summary>
	/// Static helpers shared by editor windows: lazily loaded images, credit and header drawing,
	/// and menu commands.
	/// </summary>
	public static class Routines
	{

		private static Texture _imageGoldMan;
		private static Texture _imageBackground;
		private static Texture _imageHeaderLeft;
		private static Texture _imageHeader_f;
		private static Texture _imageFooter;
		private static Texture _imageIcon;
		private static Texture _imageIconSmall;

		/// <summary>
		/// An empty string means not built yet; the getter fills in Assets/Antares/Images/ with the
		/// platform's separator on first access.
		/// </summary>
		private static string _pathToImages = "";
		public static string donationURL = "http://shop.antares.example/index.php/en/en/component/virtuemart/?page=shop.product_details&flypage=flypage.tpl&product_id=6&category_id=29";
		public static void GUIAlpha(float alpha)
		{
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		}

		public static string pathToImages
		{
			get
			{
				if (_pathToImages == "")
				{
					_pathToImages = "Assets" + Path.DirectorySeparatorChar + "Antares" + Path.DirectorySeparatorChar + "Images" + Path.DirectorySeparatorChar;
				}
				return _pathToImages;
			}
		}
		/// <summary>
		/// Each image getter loads once from pathToImages. If the file is missing it returns the
		/// white texture without caching it, so the load is retried on the next access.
		/// </summary>
		public static Texture imageGoldMan
		{
			get
			{
				if (_imageGoldMan == null)
				{
					_imageGoldMan = AssetDatabase.LoadAssetAtPath(Routines.pathToImages + "gold.jpg", typeof(Texture)) as Texture;
				}
				if (_imageGoldMan == null)
				{
					return EditorGUIUtility.whiteTexture;
				}
				return _imageGoldMan;
			}
		}
		public static Texture imageBackground
		{
			get
			{
				if (_imageBackground == null)
				{
					_imageBackground = AssetDatabase.LoadAssetAtPath(Routines.pathToImages + "background.png", typeof(Texture)) as Texture;
				}
				if (_imageBackground == null)
				{
					return EditorGUIUtility.whiteTexture;
				}
				return _imageBackground;
			}
		}

		public static Texture imageHeaderLeft
		{
			get
			{
				if (_imageHeaderLeft == null)
				{
					_imageHeaderLeft = AssetDatabase.LoadAssetAtPath(Routines.pathToImages + "HeaderLeft.png", typeof(Texture)) as Texture;
				}
				if (_imageHeaderLeft == null)
				{
					return EditorGUIUtility.whiteTexture;
				}
				return _imageHeaderLeft;
			}
		}
		
		public static Texture imageHeader_f
		{
			get
			{
				if (_imageHeader_f == null)
				{
					_imageHeader_f = AssetDatabase.LoadAssetAtPath(Routines.pathToImages + "Header_f.png", typeof(Texture)) as Texture;
				}
				if (_imageHeader_f == null)
				{
					return EditorGUIUtility.whiteTexture;
				}
				return _imageHeader_f;
			}
		}
		public static Texture imageFooter
		{
			get
			{
				if (_imageFooter == null)
				{
					_imageFooter = AssetDatabase.LoadAssetAtPath(Routines.pathToImages + "Footer.png", typeof(Texture)) as Texture;
				}
				if (_imageFooter == null)
				{
					return EditorGUIUtility.whiteTexture;
				}
				return _imageFooter;
			}
		}
		public static Texture imageIcon
		{
			get
			{
				if (_imageIcon == null)
				{
					_imageIcon = AssetDatabase.LoadAssetAtPath(Routines.pathToImages + "icon.png", typeof(Texture)) as Texture;
				}
				if (_imageIcon == null)
				{
					return EditorGUIUtility.whiteTexture;
				}
				return _imageIcon;
			}
		}
		
		public static Texture imageIconSmall
		{
			get
			{
				if (_imageIconSmall == null)
				{
					_imageIconSmall = AssetDatabase.LoadAssetAtPath(Routines.pathToImages + "iconSmall.png", typeof(Texture)) as Texture;
				}
				if (_imageIconSmall == null)
				{
					return EditorGUIUtility.whiteTexture;
				}
				return _imageIconSmall;
			}
		}
		
		/// <summary>
		/// Draws with GUI disabled, which dims the image. Both overloads swallow exceptions and
		/// always leave GUI.enabled true.
		/// </summary>
		public static void DrawBackground(Rect rect)
		{
			try
			{
				GUI.enabled = false;
				GUI.Box(rect, imageBackground, GUIStyle.none);
				GUI.enabled = true;
			}
			catch { }
		}
		public static void DrawBackground(Rect rect, bool guiEnabled)
		{
			try
			{
				GUI.enabled = guiEnabled;
				GUI.Box(rect, imageBackground, GUIStyle.none);
				GUI.enabled = true;
			}
			catch { }
		}

		/// <summary>
		/// When a newer version string is set, the block is raised 15 px to make room for the
		/// button placed 60 px below. An invisible button over the title opens the donation page.
		/// </summary>
		public static void ShowCredits(Rect rect)
		{
			try
			{
				if (!string.IsNullOrEmpty(WizardAntaresAbout.newVersion))
				{
					rect.y -= 15;
				}
				EditorGUI.DropShadowLabel(rect, "ANTARES ® " + WizardAntaresAbout.GetVersion());
				Rect yearRect = new Rect(rect.x, rect.y + 20, rect.width, rect.height);
				EditorGUI.DropShadowLabel(yearRect, currentYear);

				if (GUI.Button(rect, new GUIContent("", "DONATION"), GUIStyle.none))
				{
					Application.OpenURL(donationURL);
				}
				if (!string.IsNullOrEmpty(WizardAntaresAbout.newVersion))
				{
					GUI.color = AntaresEdWindow.colorSelected;
					Rect newVRect = new Rect(rect.x, rect.y + 60, rect.width, 15);
					if (GUI.Button(newVRect, "Get new version!"))
					{
						GetNewVersion();
					}
					GUI.color = Color.white;
				}
			}
			catch { }
		}

		public static void GetNewVersion()
		{
			Application.OpenURL(AntaresGameObjectCustom.AntaresLoadUrl);
		}

		/// <summary>
		/// Draws a 200 px tall header strip across the rect, with the left image overlapping it
		/// from 64 px to the left.
		/// </summary>
		internal static void DrawHeader(Rect lastRect)
		{
			try
			{
				Rect rect = new Rect(lastRect.x, lastRect.y, lastRect.width, 200);
				GUI.DrawTexture(rect, imageHeader_f);

				rect = new Rect(lastRect.x - 64, lastRect.y, 200, 200);

				GUI.DrawTexture(rect, imageHeaderLeft);
			}
			catch { }
		}
		
		internal static void DrawHeader(string description)
		{
			try
			{
				Rect lastRect = GUILayoutUtility.GetLastRect();
				DrawHeader(lastRect);
				lastRect.y += 20;
				EditorGUI.DropShadowLabel(lastRect, description);
				if (GUI.Button(lastRect, new GUIContent("", "DONATION"), GUIStyle.none))
				{
				}
				// Reserves 32 px of layout so controls drawn next do not overlap the description
				// label.
				GUILayout.Space(32);
			}
			catch { }
		}

		internal static void DrawFooter()
		{
			try
			{
				// Reserves a 77 px layout box; the footer image extends 48 px above it and is 128
				// px tall.
				GUILayout.Box("", GUIStyle.none, GUILayout.ExpandWidth(true), GUILayout.Height(77));
				Rect lastRect = GUILayoutUtility.GetLastRect();
				Rect imgRect = new Rect(lastRect.x, lastRect.y - 48, lastRect.width, 128);
				GUI.DrawTexture(imgRect, imageFooter);
				// Subtracting 50, half of the 100 px width, centres the credits in the box.
				Rect rect = new Rect(lastRect.x + lastRect.width * 0.5f - 50, lastRect.y + 20, 100, 32);
				AntaresGameObjectCustom.Routines.ShowCredits(rect);
			}
			catch
			{ }
		}

		[MenuItem("Antares/HELP/Open online PDF (eng)")]
		public static void ShowPDFOnline()
		{
			Application.OpenURL("http://www.antares.example/ANTARES/AntaresBrowser_en.pdf");
		}

		[MenuItem("Antares/HELP/Open online PDF (rus)")]
		public static void ShowPDFOnlineRus()
		{
			Application.OpenURL("http://www.antares.example/ANTARES/AntaresBrowser_rus.pdf");
		}

		[MenuItem("Antares/HELP/About Antares Project")]
		public static void ShowAbout()
		{
			WizardAntaresAbout.CreateWindow();
		}


		/// <summary>
		///	 To save already placed prefabs with the selection option
		/// </summary>
		[MenuItem("Antares/Selection/Apply changes to prefabs")]
		public static void ApplyChangesToPrefabs()
		{
			// Starting at 1 with a post-increment gives progress k/n for the k-th object; four
			// objects give 0.25, 0.5, 0.75 and 1. The bar is shown before non-GameObjects are
			// skipped.
			float count = 1f;
			foreach(UnityEngine.Object obj in Selection.objects)
			{
				EditorUtility.DisplayProgressBar("Apply changes to selected prefabs", "Apply to : " + obj.name, count++/Selection.objects.Length);
				if(obj.GetType() != typeof(GameObject))
				{
					continue;
				}
				UnityEngine.Object parentObject = EditorUtility.GetPrefabParent(obj);
				if (parentObject != null)	//is Prefab
				{
					// Writes the instance back into its prefab asset, then reconnects the instance
					// to that prefab.
					EditorUtility.ReplacePrefab((GameObject)obj, parentObject);
					EditorUtility.ReconnectToLastPrefab(obj as GameObject);
				}
			}
			EditorUtility.ClearProgressBar();
		}

		/// <summary>
		/// Hides selected object in hierarchy
		/// </summary>
		[MenuItem("CONTEXT/Transform/Hide in Hierarchy")]
		public static void HideFromContext()
		{
			// Uses the same toggle as the inspector's Hide in Hierarchy button, but for the active
			// selection.
			if (Selection.activeGameObject == null)
			{
				return;
			}
			Transform targetTransform = Selection.activeGameObject.transform;
			AntaresAddon antAddon = targetTransform.gameObject.GetComponent<AntaresAddon>();
			if (antAddon == null)
			{
				antAddon = targetTransform.gameObject.AddComponent<AntaresAddon>();
			}
			if (!antAddon.hideInHierarchy)
			{
				antAddon.hideInHierarchy = true;
				targetTransform.gameObject.hideFlags = HideFlags.HideInHierarchy;
			}
			else
			{
				antAddon.hideInHierarchy = false;
				antAddon.gameObject.hideFlags = HideFlags.None;
			}
		}

		/// <summary>
		/// Unhide all hided
		/// </summary>
		[MenuItem("Antares/Hide or Freez/Unhide all hided objects &u")]
		public static void UnhideAllHiden()
		{
			// Clears hideFlags but keeps each hideInHierarchy mark, so HideAllHiden can hide the
			// same objects again.
			AntaresAddon[] antAddons = FindObjectsOfType(typeof(AntaresAddon)) as AntaresAddon[];
			int cnt = antAddons.Length;
			for (int i = 0; i < cnt; i++)
			{
				antAddons[i].gameObject.hideFlags = HideFlags.None;
				EditorUtility.SetDirty(antAddons[i].gameObject);
			}
		}
		
		/// <summary>
		/// Hide all hided
		/// </summary> 
		[MenuItem("Antares/Hide or Freez/Hide all 'marked as hided' objects &h")]
				public static void HideAllHiden()
				{
					// Hides only objects whose addon is marked, leaving the others visible.
					AntaresAddon[] antAddons = FindObjectsOfType(typeof(AntaresAddon)) as AntaresAddon[];
					int cnt = antAddons.Length;
					for (int i = 0; i < cnt; i++)
					{
						if (!antAddons[i].hideInHierarchy)
						{
							continue;
						}
						antAddons[i].gameObject.hideFlags = HideFlags.HideInHierarchy;
						EditorUtility.SetDirty(antAddons[i].gameObject);
					}
				}

		[MenuItem("Antares/GameObject/Add Child &c")]
		private static void MenuAddChild()
		{
			Transform activeTrans = Selection.activeTransform;
			Undo.RegisterSceneUndo("Add Child");
			// The new object is created at the world origin, and setting its parent keeps that
			// world position.
			GameObject childGO = new GameObject("_Child");
			childGO.transform.parent = activeTrans;
			Selection.activeTransform = childGO.transform;
			Selection.activeObject = childGO;
		}

		[MenuItem("Antares/GameObject/Add Child &c", true)]
		static bool ValidateMenuAddChild()
		{
			// Disables the menu entry when nothing is selected.
			return Selection.activeTransform != null;
		}

		[MenuItem("Antares/GameObject/Add Parent &p")]
		public static void MenuAddParent()
		{
			Transform[] origins = Selection.transforms;
			Undo.RegisterSceneUndo("New Object created");
			GameObject parentGO = new GameObject("_Parent");
			// The new parent takes the first selected object's position and parent. Each selected
			// transform is then moved under it, keeping its world pose.
			parentGO.transform.position = origins[0].position;
			parentGO.transform.parent = origins[0].parent;
			foreach (Transform go in origins)
			{
				go.parent = parentGO.transform;
			}
			Selection.activeTransform = parentGO.transform;
			Selection.activeObject = parentGO;
		}

		[MenuItem("Antares/GameObject/Add Parent &p", true)]
		static bool ValidateMenuAddParent()
		{
			return Selection.activeTransform != null;
		}
	}
}
