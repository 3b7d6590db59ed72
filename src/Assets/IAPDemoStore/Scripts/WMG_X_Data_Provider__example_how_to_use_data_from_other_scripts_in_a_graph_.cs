using UnityEngine;
using System.Collections.Generic;

//Example of how to pull data from another script onto one of WMG's components (like a graph)

/// Use in conjunction with WMG_Series's DataSource.Type.Code and WMG_Graph's DataSourceType.Code options.
/// Use the Inspector to tell WMG_Series what function to call. Component may remain blank to search current GameObject too.
/// Set the function name to be exactly the Method or Property name (case-sensitive!)
/// For Functions your Function should accept 2 ints: your source index (series or graph), 
/// and an index representing the item (point or info panel) you want to retrieve.
/// Implement Property and/or function that return any type, including lists of float, Vector2, or Vector3 (all count in WMG_Series).
/// Retrieve references to any components using the code system, such as GetComponent<WMG_Series>(), 
/// WMG_Series_Data_Provider_Methods.GetSeriesComponent(), or a public field.

public class WMG_X_Data_Provider : MonoBehaviour {

	/// <summary>
	/// These members are looked up from the Inspector by exact, case-sensitive name, so renaming
	/// any public member here breaks that binding without a compile error.
	/// </summary>
	public float dataField;     //Public field are also valid (public properties are also possible)
	public string labelField;   //Public field to give data point a label
	public string idField;      //Public field to assign each data point its own name

	public Vector2 vec1;		//Example of it being easy to keep data point sources combined (as Vector2/Vector3) 
	public Vector2 vec2;		//before sending them off to your graph via Functions or Properties.
	public Vector2 vec3;
	/// <summary>
	/// Lists of Vector2 are among the accepted return types, so this list can be handed over as a
	/// whole rather than one value per index.
	/// </summary>
	public List<Vector2> vector2List;
	
	public float TestProperty { get; set; }		//Can also use properties the same way. Use auto properties.
	
	public Vector2 TestPropertyWithFields { get; set; }
}
