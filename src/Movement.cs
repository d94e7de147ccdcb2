using UnityEngine;

/// <summary>
/// Where a moving obstacle stands, given its place in the level and the seconds since the attempt
/// started.
/// </summary>
public delegate Vector3 Movement(Vector3 startPosition, float time);
