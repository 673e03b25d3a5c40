/*
 * On Start, sets the active terrain's base map, detail object and tree billboard distances to
 * fixed values.
 */
using System;
using UnityEngine;

[Serializable]
public class TerrainDistanceSettings : MonoBehaviour
{
	public virtual void Start()
	{
		Terrain.activeTerrain.basemapDistance = 11000f;
		Terrain.activeTerrain.detailObjectDistance = 5000f;
		Terrain.activeTerrain.treeBillboardDistance = 5000f;
	}

	public virtual void Main()
	{
	}
}
