/*
 * Three serializable enums with fixed numbers: a choice among Mountains, Hills and Plateaus, and
 * two identical nine-position grids, each ending in custom.
 */
using System;
using System.Runtime.CompilerServices;

[Serializable]
public enum FeatureType
{
	Mountains = 0,
	Hills = 1,
	Plateaus = 2
}

[Serializable]
public enum radarLocationValues
{
	topLeft = 0,
	topCenter = 1,
	topRight = 2,
	middleLeft = 3,
	middleCenter = 4,
	middleRight = 5,
	bottomLeft = 6,
	bottomCenter = 7,
	bottomRight = 8,
	custom = 9
}

[Serializable]
public enum WSLocationValues
{
	topLeft = 0,
	topCenter = 1,
	topRight = 2,
	middleLeft = 3,
	middleCenter = 4,
	middleRight = 5,
	bottomLeft = 6,
	bottomCenter = 7,
	bottomRight = 8,
	custom = 9
}
