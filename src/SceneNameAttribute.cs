/*
 * Marker attribute with no data, applied to serialized fields.
 */
using UnityEngine;

public class SceneNameAttribute : PropertyAttribute
{

}
