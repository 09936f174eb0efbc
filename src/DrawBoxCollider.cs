/*
 * In the editor, draws Box as a wire cube gizmo in colour C using this object's transform, unless
 * Hide is set.
 */
using UnityEngine;

public class DrawBoxCollider : MonoBehaviour 
{
	public bool Hide;
	public BoxCollider Box;
	public Color C = Color.yellow;

	void OnDrawGizmos()
	{
		if (Hide)
			return;

		Gizmos.color = C;
		Gizmos.matrix = this.transform.localToWorldMatrix;
		Gizmos.DrawWireCube(Box.center, Box.size);
	}
}
