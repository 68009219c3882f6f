/*
 * Provides an editor window that copies one component's chosen settings onto many GameObjects.
 * OnGUI runs on every editor event: a dropped component becomes the source, and its public
 * instance fields and read/write properties are gathered into two static dictionaries of toggles,
 * while dropped GameObjects are wrapped in Container trees. ShowParameters draws and flips those
 * toggles. The Add or Remove buttons in ProcessComponent walk each Container, which reads the same
 * static dictionaries to copy values by reflection onto a new or existing component of the
 * source's type. ResetAll drops the source and every container.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

using UnityEditor;
using UnityEditorInternal;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using static AntaresGameObjectCustom;

public class WizardObvobexMultiComponentsSetting : ScriptableWizard
{    
	/// <summary>
	/// Set by CreateWizard, and again by OnGUI when a recompile has cleared it; OnGUI and the
	/// layout helpers read its position to place every area.
	/// </summary>
	private static WizardObvobexMultiComponentsSetting wizard;
	
	/// <summary>
	/// Source component whose type is added or removed and whose values are copied; null until a
	/// component is dropped, and again after ResetAll.
	/// </summary>
	private Component component;
	
	private Vector2 _scroll;
	private Vector2 _scrollParameters;
	
	/// <summary>
	/// Read only when GameObjects are dropped, so changing it later leaves existing containers as
	/// they were built.
	/// </summary>
	private bool _selectChildrens;
	
	private List<Container> _objects = new List<Container>();
	
	/// <summary>
	/// Set when a drag is dropped on the window; only then does DragExited take what was dragged.
	/// </summary>
	private bool _dropped;
	
	/// <summary>
	/// Shared with Container.ProcessComponent, which copies only entries whose value is true; both
	/// dictionaries are rebuilt on every component drop.
	/// </summary>
	internal static Dictionary<PropertyInfo, bool> Properties = new Dictionary<PropertyInfo, bool>();
	internal static Dictionary<FieldInfo, bool> Fields = new Dictionary<FieldInfo, bool>();
				
	[MenuItem("Obvobex/DUBLICATOR &d", false)]
	public static void CreateWizard()
	{
		// The "&d" in the menu path binds Alt+D as the shortcut.
		wizard = ScriptableWizard.DisplayWizard("OBVOBEX : DUBLICATOR", typeof(WizardObvobexMultiComponentsSetting)) as WizardObvobexMultiComponentsSetting;
		wizard.minSize = new Vector2(512, 512);
		// Mouse movement then triggers repaints, so drag feedback and button hover states update
		// while the cursor moves.
		wizard.wantsMouseMove = true;       
	}	
	
	/// <summary>
	/// Method for visual GUI content.
	/// </summary>
    void OnGUI()
    {
    	// If Unity editor is compiling than return.
    	if (EditorApplication.isCompiling) return;
    	
    	if (wizard == null) wizard = this;
    	
    	try
    	{
    		// Adjust visual on wizard screen
    		Rect rect = new Rect(wizard.position.width - 512, wizard.position.height - 512, 512, 512);
			// The 512 by 512 background rectangle is anchored to the bottom-right corner; in a
			// window 700 wide it starts at x = 188.
			Routines.DrawBackground(rect, true);

			Rect rect_label = new Rect(wizard.position.width - 120, wizard.position.height - 60, 100, 30);
			Routines.ShowCredits(rect_label);
				
			// Showing the Copy cursor and consuming the event is what lets the window accept the
			// drop; the actual handling waits for the DragExited that follows the drop.
			if (Event.current.type == EventType.DragUpdated || Event.current.type == EventType.DragPerform)
			{
                    DragAndDrop.visualMode = DragAndDropVisualMode.Copy;
                    if (Event.current.type == EventType.DragPerform)
					{
						DragAndDrop.AcceptDrag();
						_dropped = true;
					}
					
					// Focus on wizard window
					wizard.Focus();
                    Event.current.Use();
			}			
			
			// Check if there are any components to be dragged and dropped
			if (Event.current.type == EventType.DragExited && _dropped)
			{
				_dropped = false;
				// Check, is dragged object not gameobject
				if(DragAndDrop.objectReferences.Length > 0 && DragAndDrop.objectReferences[0] as Component != null)
				{
					// If component - Set it and show notification.
					// Also and make reflection for parse set of component fields and properties
					component = DragAndDrop.objectReferences[0] as Component;							
					// GetInspectorTitle gives the same name the Inspector header shows for the
					// component.
					ShowNotification(new GUIContent("Received Component : " + ObjectNames.GetInspectorTitle(component), Routines.imageIconSmall));
					
					FieldInfo[] _fields = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
					PropertyInfo[] _properties = component.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
					
					List<PropertyInfo> _properties_sort = new List<PropertyInfo>();
						
					
					foreach (PropertyInfo prop in _properties)
					{
						// Only properties that can be both read from the source and written to the
						// target are offered, since copying needs both.
						if(prop.CanRead && prop.CanWrite)							
						{
							_properties_sort.Add(prop);
						}
					}
					
					// Clearing first keeps entries from a previously dropped component type from
					// carrying over; Add would also throw on a duplicate key.
					Fields.Clear();
					Properties.Clear();
														
					foreach(var field in _fields)
					{
						// Fields start selected and properties start unselected, so by default
						// only public fields are copied.
						Fields.Add(field, true);
					}
					
					foreach(var prop in _properties_sort)
					{
						Properties.Add(prop, false);					
					}																	
				}
				// GameObject process
				else 
				{
					// Anything dropped that is not a GameObject, for example an asset of another
					// kind, is skipped.
					foreach (UnityEngine.Object obj in DragAndDrop.objectReferences)
					{
						GameObject go = obj as GameObject;
						if (go != null )
						{
							// Create new container, which allow to add component to group of objects being processed
							// And store that container for future processing.
							_objects.Add(new Container(go,_selectChildrens, 0));
						}
					}
				}
				// Returning here means nothing else is laid out during the drop event.
				return;
			}
		
			// Processes drag and drop components and contains main logic for adding/removing of component from objects 
			ProcessComponent();
			
			// Before a source component exists, only the step hint and the button bar are drawn;
			// Add and Remove do nothing then, because Container.ProcessComponent returns on a null
			// component.
			if (component == null)
			{
				ShowSteps(1,"Drag and Drop any component which you wish to add or recustomize on \n   desirable objects.");
				return;				
			}
		
			// Show Titlebar which represent component being processed.
			bool renderInspector = EditorGUILayout.InspectorTitlebar(true, component);
            // InspectorTitlebar returns the foldout state; while it is collapsed, the source's
            // GameObject is pinged in the Hierarchy on every GUI pass.
            if (!renderInspector)			
            {
            	EditorGUIUtility.PingObject(component.gameObject);
            }
            
            EditorGUILayout.Separator();		
            
			ShowSteps(2,"Drag and Drop GameObjects, for component addition to them.");					
			
			// Show parameters which could be added to components, based on reflection data
			ShowParameters();
			
			// Toggle for selection of childrens
			GUILayout.BeginHorizontal();
			GUILayout.Space(10.0f);
			_selectChildrens = GUILayout.Toggle(_selectChildrens, "Select childrens");
			GUILayout.EndHorizontal();
						
			// Prepare area which would be used for objects AND childrens being processed
			Rect rect_objects = new Rect(215.0f, 80.0f, wizard.position.width - 220, wizard.position.height - 130);
			GUILayout.BeginArea(rect_objects);
			_scroll = GUILayout.BeginScrollView(_scroll, EditorStyles.textField);
			int count = _objects.Count;
						
			GUI.enabled = false;						
			GUILayout.Label("Objects to which the component and its settings\n will be added");
			GUI.enabled = true;				
			// When a null entry is removed, both i and count are stepped back so the next element,
			// which moved into slot i, is not skipped.
			for (int i = 0 ; i < count; i++)
			{
				if (_objects[i] == null)
				{
					_objects.Remove(_objects[i]);
					i--;
					count--;	
				}
				else
				{							
					// Containers removed with their own Remove button stay in the list with a null
					// obj, so they draw nothing and are skipped when components are added or
					// removed.
					_objects[i].Draw();
				}
			}			
			
			// Finish drawing for scroll view and area
			GUILayout.EndScrollView();
			GUILayout.EndArea();
    	
		}
		// If Layout exceptio than just notify about this, and continue
		catch(Exception ex)
		{
			Debug.Log(ex);
		}						
    } // ENF FUNC
	
	/// <summary>
	/// This method allows to capture parameters, which could be copied from one component to another.
	/// </summary>
	private void ShowParameters()
	{	
		Rect rect_scroll = new Rect(10.0f, 80.0f, 200.0f, wizard.position.height - 130);
		GUILayout.BeginArea(rect_scroll);
		_scrollParameters = GUILayout.BeginScrollView(_scrollParameters, EditorStyles.textField);
					
		GUI.enabled = false;						
		GUILayout.Label("Select parametres which you wish\n to copy");
		GUI.enabled = true;
					
		// Only one toggle change per dictionary is remembered per pass, which is enough because a
		// single click changes a single toggle.
		KeyValuePair<FieldInfo,bool> fieldNeedChange = new KeyValuePair<FieldInfo, bool>();
		KeyValuePair<PropertyInfo,bool> propertyNeedChange = new KeyValuePair<PropertyInfo, bool>();
			
		// Show toggles with parameters
        foreach (var field in Fields)
        {
        	GUILayout.BeginHorizontal();
			GUILayout.Space(10.0f);
		
			bool fieldSet = GUILayout.Toggle(field.Value, FormatString(field.Key.Name));
			// The new state is not written here, so the dictionary is not modified while its own
			// foreach is still running.
			if(fieldSet != field.Value) fieldNeedChange = field;
			GUILayout.EndHorizontal();		
        }
        
        foreach (var property in Properties)
        {
        	GUILayout.BeginHorizontal();
			GUILayout.Space(10.0f);
			
			bool propSet = GUILayout.Toggle(property.Value, FormatString(property.Key.Name));
			
			if(propSet != property.Value)
				propertyNeedChange = property;
			GUILayout.EndHorizontal();	
        }
        
        // If there were any changes with parameters set - change them in corresponding Dictionary
        if (fieldNeedChange.Key != null)
        	Fields[fieldNeedChange.Key] = !Fields[fieldNeedChange.Key];
        
        // The flip happens after both loops, when neither dictionary is being enumerated any more.
        if (propertyNeedChange.Key != null)
        	Properties[propertyNeedChange.Key] = !Properties[propertyNeedChange.Key];
					
		// Finish drawing for scroll view and area
		GUILayout.EndScrollView();
		GUILayout.EndArea();				
	}
	
	/// <summary>
	/// This method allows to convert variable name string, which contains upper-case splitter to string with ' ' as splitter.
	/// </summary>
	/// <param name="str">Name of variable to be formatted, which did not contain " " simbol as starter.</param>
	/// <returns>String which is readable, after splitting charachters with " ". </returns>
	private string FormatString(string str)
	{
		// Create first character of Upper Case
		string first = string.Format("{0}{1}", char.ToUpper(str[0]),str.Substring(1));			
		// Example: "localPosition" first becomes "LocalPosition", then a space is put before every
		// capital, giving " Local Position"; the leading space appears because the first letter is
		// always upper case by now.
		StringBuilder str_build = new StringBuilder();			
		
		// Convert string to formatted string, with ' ' as splitter which help to read variable names.
		for (int i = 0 ; i < first.Length; i++)
		{
			if (char.IsUpper(first[i])) str_build.Append(" ");
			str_build.Append(first[i]);
		}			
		first = str_build.ToString();
		
		// Return formatted variable name
		return first;
	}
	
	/// <summary>
	/// This block allows to add, and remove components to objects.
	/// </summary>
	private void ProcessComponent()
	{	
		// The button bar spans the bottom 25 pixels and leaves 120 pixels on the right for the
		// credits label.
		Rect rect_control = new Rect(10.0f, wizard.position.height - 25.0f, wizard.position.width - 120, 30);
		GUILayout.BeginArea(rect_control);
		GUILayout.BeginHorizontal();
		
		// IF spetial Add button
		if (GUILayout.Button("Add component", EditorStyles.miniButtonLeft, GUILayout.Width(120)))
		{				
			// Iterate throw gathered objects and add/remove specified component.
			foreach(Container _container in _objects)
				_container.ProcessComponent(component,true);

			// "Done" is shown after the loop finishes, even if some containers were skipped or
			// individual settings failed and were only logged.
			ShowNotification(new GUIContent("Done", Routines.imageIconSmall));
		}
		// If Spetial Remove button
		if (GUILayout.Button("Remove component", EditorStyles.miniButtonMid, GUILayout.Width(120)))
		{							
			// Iterate throw gathered objects and add/remove specified component.
			foreach(Container _container in _objects)
				_container.ProcessComponent(component,false);

			ShowNotification(new GUIContent("Done", Routines.imageIconSmall));
		}
		// If just reset button
		if (GUILayout.Button("Reset", EditorStyles.miniButtonMid, GUILayout.Width(64))) ResetAll();
		// If close button - close editor window
		if (GUILayout.Button("Close", EditorStyles.miniButtonRight, GUILayout.Width(64))) wizard.Close();
		
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// This method allow to clear all gathered objects for component addition/removal, and clear info about sexted component.
	/// </summary>
	private void ResetAll()
	{
		// Clear all data, drop references.
		foreach(Container _container in _objects)
			_container.Dispose();
			
		// Dispose alone only clears each container's references; clearing the list also removes
		// the entries themselves.
		_objects.Clear();
		component = null;
		ShowNotification(new GUIContent("Clear", Routines.imageIconSmall));
	}
		
    /// <summary>
    /// This method allows to represent steps for component addition/removal.
    /// </summary>
    /// <param name="step">Number of step.</param>
    /// <param name="message">Message for each step.</param>
	private void ShowSteps(int step, string message)
	{
		message = "   STEP " + step + " : " + message;
		// Disabling the GUI around the label draws the hint text greyed out.
		GUI.enabled = false;               
		GUILayout.Label(message);
		GUI.enabled = true;
	}		
	
	/// <summary>
	/// This class allow to container for GameObjects which required cmponent addition/removal
	/// </summary>
	private class Container : IDisposable
	{	
       // -----------------------------------------------
       // Members
       // ----------------------------------------------- 
    	
    	public GameObject obj;
       
       	// Gameobject could be container for object, which itself contain childrens GameObjects	   
	   	private List<Container> _childrens;
	   	
	   	// If childrens also should be touched
	   	private bool _selectChildren;
	   	
	   	/// <summary>
	   	/// Left indent in pixels for Draw; 0 for dropped objects and 10 more at each level of
	   	/// nesting.
	   	/// </summary>
	   	private int _stepRight;	   	
	   	private bool disposed = false;
	   	
	   	// ----------------------------------------------
		// Constructor
		// ----------------------------------------------	
	   	public Container(GameObject _obj, bool findChildrens, int stepRight)
	   	{
	   		// Assign value
	   		obj = _obj;
	   		
	   		// When findChildrens is false, _childrens stays null; Draw, Dispose and
	   		// ProcessComponent only touch it when _selectChildren is true.
	   		_stepRight = stepRight;
	   		
	   		_selectChildren = findChildrens;
	   		
	   		// If finding childrens or cant dont find any childrens
	   		if(obj == null || !findChildrens) return;
	   		
	   		// Look for all childrens and add them as 
	   		_childrens = new List<Container>();
	   		
	   		// Only the direct children: each child's container collects its own children in turn,
	   		// so every descendant gets one entry, under its parent.
	   		foreach (Transform child in obj.transform)
	   		{
	   			// Add new container for childs
	   			_childrens.Add(new Container(child.gameObject, findChildrens, stepRight + 10));
	   		}
	   	}
		
	   	// ----------------------------------------------
	   	// Go trough child data container and remove/add component according to setted values.
	   	// ----------------------------------------------	   	
		public void ProcessComponent(Component component, bool add)
		{
			// If setted component is null or parent itself is null
			if (component == null || obj == null ) return;
			
			// Attempt to get desired component from object, which added to container
			Component exists = obj.GetComponent(component.GetType());		
					
			// If user ask for component removal
			if (!add)
			{
				// Remove desired component
				GameObject.DestroyImmediate(obj.GetComponent(component.GetType()));
					
				// If not need to deal with childrens
				if(!_selectChildren) return;
					
				// Else iterate throw childrens and continue removal of desired component
				foreach(Container child_container in _childrens)
					child_container.ProcessComponent(component,add);
			}
			// If user ask for add/warm of component and its setted data
			else
			{	
				// Attempt to add desired component value to GameObject if it does not exist
				if(exists == null)
					exists = obj.AddComponent(component.GetType());
				
				// Create serrialized property
				SerializedObject _serializedTarget = new SerializedObject(exists);
				// The SerializedObject is refreshed before the reflection writes and applied after
				// them; the values themselves are set directly through FieldInfo and PropertyInfo
				// on the target.
				_serializedTarget.Update();
				
				foreach(var field in WizardObvobexMultiComponentsSetting.Fields)
				{
					if (field.Value)
					{
						try
						{
							// Each setting is copied in its own try block, so a field whose value
							// cannot be set is logged and the remaining ones are still copied.
							field.Key.SetValue(exists, field.Key.GetValue(component));
						}
						catch (Exception ex)
						{
							Debug.Log("Faild to set value for Field " + field.Key.Name + " of object " + obj.name + "\n" + ex.Message + "\n" + ex.StackTrace);
						}
					}
				}
				
				foreach(var prop in WizardObvobexMultiComponentsSetting.Properties)
				{
					if (prop.Value)
					{
						try
						{
							prop.Key.SetValue(exists, prop.Key.GetValue(component, null), null);
						}
						catch (Exception ex)
						{
							Debug.Log("Faild to set value for Proprty " + prop.Key.Name + " of object " + obj.name + "\n" + ex.Message + "\n" + ex.StackTrace);
						}
					}
				}										
				
				_serializedTarget.ApplyModifiedProperties();
				// Marking the GameObject dirty tells the editor it has changed, so the edit is
				// saved with the scene.
				EditorUtility.SetDirty(obj);							
			
				// If user dont want to select childrens
				if(!_selectChildren) return;
				
				// If need to deal with childrens - iterate throw them.
				foreach(Container child_container in _childrens)
					child_container.ProcessComponent(component,add);
			}
		}
		
		// ----------------------------------------------
		// Method which creates custom Drawer, to represent GameObject and button to remove itself from scroll list
		// ----------------------------------------------	
		public void Draw()
		{
			// If there no object located in container 
			if(obj == null) return;
			
			// Draw object field
			GUILayout.BeginHorizontal();			
			
			// Example: a child of a dropped object has _stepRight 10, so it gets a 10-pixel gap
			// and a 190-wide field, keeping the row's total at 200.
			if (_stepRight != 0)
				GUILayout.Space(_stepRight);
			
			EditorGUILayout.ObjectField(obj, typeof(GameObject), GUILayout.Width(200 - _stepRight));

			// Add butto which will allow to remove current container
			if (GUILayout.Button("Remove", EditorStyles.miniButton, GUILayout.Width(64)))
			{
				// The horizontal group is closed before returning so that Begin and End layout
				// calls stay balanced for this GUI pass.
				Dispose();
				GUILayout.EndHorizontal();
				return;
			}	
				
			GUILayout.EndHorizontal();
						
			// If could not find childrens or user doesnot need to add component to childrens
			if(!_selectChildren) return;
			
			// If need to deal with childrens - iterate throw them and draw.
			foreach(Container child_container in _childrens)
					child_container.Draw();		
		}
		
		// ----------------------------------------------
		// IDisposable interface
		// ----------------------------------------------		
		public void Dispose()
		{
			// If already disposed
			if (disposed) return;
			
			// Dispose all childrens
			if(_selectChildren)
			{
				// Children are disposed before the list is cleared, so the whole subtree loses its
				// references, not just this level.
				foreach(Container _cont in _childrens)
				{
					if (_cont != null) _cont.Dispose();
				}
				
				// Remove them from collection
				_childrens.Clear();
			}
			
			// Drop all references
			obj = null;
			
			// mark as disposed
			disposed = true;
		}
	}
}
