/*
 * Holds one shot's launch parameters, and AdjustByError rotates the direction by a random amount
 * scaled by err.
 */
using UnityEngine;

[System.Serializable]
public class ShotInfo
{
	public Vector3 initialPos;
	public Vector3 direction;
	public float power;
	public Vector3 spinDir;
	public Vector2 windDir;
	public float distanceToGoal;
	public float error;
	public float errorx;
	public float errory;
	public float errorCap = 50f;
	public float difficulty;
	public float flightTime;
	
	public ShotInfo(Vector3 iniPos, Vector3 dir, float pow, Vector3 spin, float dis, Vector2 wind)
	{
		initialPos = iniPos;
		direction = dir;
		power = pow * 1.5f;
		spinDir = spin;
		distanceToGoal = dis;
		windDir = wind;
		// Difficulty uses the raw pow, not the 1.5× power: pow 1, wind.y -0.5 and spin magnitude
		// 15 give 1 + 0.5 + 0.5 = 2.
		difficulty = pow + Mathf.Abs(wind.y) + (spin.magnitude / 30f);
	}
	
	public ShotInfo(Vector3 dir)
	{
		direction = dir;
	}
	
	public void AdjustByError(float err)
	{
		error = err;
		// With err 0.2 and errorCap 50, the X-axis angle varies within ±10 degrees. The Y-axis
		// angle varies from 0 to 10 degrees, so it only ever turns one way.
		errorx = Random.value * error * errorCap * (Random.Range(0,2) == 0 ? -1 : 1);
		errory = Random.value * error * errorCap;
		direction = Quaternion.Euler(errorx, errory, 0f) * direction;
	}
}
