/*
 * Draws the sibling BoxCollider in the Scene view, as a solid or wire box depending on ShowSolid,
 * in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ColliderGizmo : MonoBehaviour {

	private BoxCollider boxCollider;
	public bool ShowSolid = false;

	void Awake()
	{
		boxCollider = GetComponent<BoxCollider>();
	}
	
	void OnDrawGizmos()
	{
		Vector3 center = transform.position + boxCollider.center;
		if (ShowSolid)
			Gizmos.DrawCube(center, boxCollider.size);
		else
			Gizmos.DrawWireCube(center, boxCollider.size);
	}
}
