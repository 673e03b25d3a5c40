using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class WaveMeshAdjustment : MonoBehaviour
{
	public Collider col;
	
	/// <summary>
	/// Vertices are taken in pairs (0,1), (2,3) and so on. For each pair, a ray is cast from the
	/// odd vertex toward the even one, up to 30 units. With an odd vertex count, the last vertex is
	/// left out.
	/// </summary>
	public virtual void  Start ()
	{
		MeshFilter mf = (MeshFilter)GetComponent(typeof(MeshFilter));
		Mesh mesh = mf.mesh;
		Transform trans = transform;
		Vector3[] vertices = mesh.vertices;
		RaycastHit hit = default(RaycastHit);
		// Iterate through the edge-vertices
		for(int edge = 1; edge < vertices.Length; edge += 2)
		{
			// Generate a segment-vector, going in the direction of (vertex-vertex[i] - vertex-vertex[i+1])
			Vector3 segmentVector = (vertices[edge - 1] - vertices[edge]);
			// A pair of identical vertices gives a zero direction and is skipped.
			if(trans.TransformDirection(segmentVector) != Vector3.zero && col.Raycast(new Ray(trans.TransformPoint(vertices[edge]), trans.TransformDirection(segmentVector)), out hit, 30))
			{
				// Check where it hit on the collider, to get the ground Y-value
				Vector3 hitPoint = trans.InverseTransformPoint(hit.point);
				// Add the segmentVector to the vertex to get a point on the other side of the terrain, calculate a point further up, to prevent the raycast from starting inside the collider and thus not detecting.
				Vector3 otherPoint = hitPoint + segmentVector / 3;
				// Lifting the point 15 units puts the start above the terrain, and the 30-unit
				// cast reaches 15 units below the original height.
				otherPoint.y += 15;
				// Cast against this point, going down, to see where it collides
				if(col.Raycast(new Ray(trans.TransformPoint(otherPoint), -Vector3.up), out hit, 30))
				{
					hitPoint = trans.InverseTransformPoint(hit.point);
				}
				// If the downward cast missed, the first hit is used. Ground above 1.5 local units
				// leaves the vertex unchanged.
				if(hitPoint.y > 1.5)
				{
					continue;
				}
				hitPoint.y = 0;
				// Move the vertex to the hit point, flattened to the water level.
				vertices[edge - 1] = hitPoint;
			}
		}
		// Set the new vertices into the mesh, and apply the mesh.
		mesh.vertices = vertices;
		// Reading mf.mesh gives this object its own mesh copy, so shared meshes are untouched.
		mf.mesh = mesh;
	}
}
