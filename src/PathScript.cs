using UnityEngine;

public class PathScript : MonoBehaviour
{
	public Color lineColor;
	private System.Collections.Generic.List<Transform> path;
	private bool pathClosed;
	/// <summary>
	/// Rebuilds the path from child transforms in hierarchy order on every gizmo draw. Nested
	/// grandchildren count as waypoints too.
	/// </summary>
	private void OnDrawGizmos()
	{
		Gizmos.color = this.lineColor;
		Transform[] array = base.GetComponentsInChildren<Transform>();
		this.path = new System.Collections.Generic.List<Transform>();
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] != base.transform)
			{
				this.path.Add(array[i]);
			}
		}
		for (int j = 0; j < this.path.Count; j++)
		{
			Vector3 position = this.path[j].position;
			Vector3 from = position;
			if (j > 0)
			{
				from = this.path[j - 1].position;
			}
			// Closing segment from last to first point; with pathClosed false the first point
			// draws a zero-length line.
			if (pathClosed && j == 0 && this.path.Count > 1)
			{
				from = this.path[this.path.Count - 1].position;
			}
			Gizmos.DrawLine(from, position);
			Gizmos.DrawWireSphere(position, 0.3f);
		}
	}
}
