using UnityEngine;

/// <summary>
/// Control point of an Antares curve.
/// </summary>
public class AntaresCurvePoint : MonoBehaviour
{
}
