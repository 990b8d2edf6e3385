using UnityEngine;

/// <summary>
/// Crown the monster wears once the best floor is beaten; Monster moves it onto each mesh.
/// </summary>
public class Crown : MonoBehaviour
{
	[SerializeField]
	internal Transform m_Transform;
}
