/*
 * Gives nSpinePoints points spaced evenly along the object's forward axis, from its position to
 * length units ahead.
 */
using UnityEngine;

public class TunnelElement : MonoBehaviour
{
	public float length = 1;
	public int nSpinePoints = 5;

	public Vector3[] spine
	{
		get
		{
			Vector3[] points = new Vector3[nSpinePoints];
			for (int i = 0; i < nSpinePoints; i++)
			{
				points[i] = transform.position + transform.forward * (length * i / (nSpinePoints - 1));
			}
			return points;
		}
	}
}
