/*
 * Draws an editor gizmo of a path. Every Transform under this object, taken in hierarchy order, is
 * a waypoint, drawn with a 0.3 wire sphere and a line back to the previous waypoint. The list is
 * rebuilt on each draw, so editing the hierarchy updates the path straight away.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathScript : MonoBehaviour
{
	public Color lineColor;
	private List<Transform> path;
	private bool pathClosed;
	private void OnDrawGizmos()
	{
		Gizmos.color = lineColor;
		Transform[] pathTransforms = GetComponentsInChildren<Transform>();
		path = new List<Transform>();
		for (int i = 0; i < pathTransforms.Length; i++)
		{
			// GetComponentsInChildren includes this object's own Transform, so it is skipped here.
			if (pathTransforms[i] != transform)
			{
				path.Add(pathTransforms[i]);
			}
		}
		for (int j = 0; j < path.Count; j++)
		{
			Vector3 position = path[j].position;
			Vector3 from = position;
			if (j > 0)
			{
				from = path[j - 1].position;
			}
			if (pathClosed && j == 0 && path.Count > 1)
			{
				from = path[path.Count - 1].position;
			}
			Gizmos.DrawLine(from, position);
			Gizmos.DrawWireSphere(position, 0.3f);
		}
	}
}
