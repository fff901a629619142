/*
 * Holds one car's tuning values, which CarControl reads for drive torque, drag and the fall-off of
 * the steering angle.
 */
using UnityEngine;

/// <summary>
/// 车辆数据系统
/// </summary>
public class clCarData
{
	public byte carLevel;//梯队
	public float runTorque;//行驶力

	public float lostSpeed;//速度衰减
	public float clothDegree;
	public float lostClothDegree;
	public float maxSpeed;

	public float speedAdd;//加速性能
	public enCarSpecialType specialType;
	public int price;

	public enCarQualityType quality;//梯队

	public clCarData (byte carLevel, float runTorque, float lostSpeed,float clothDegree,float maxSpeed,float speedAdd, enCarSpecialType specialType, enCarQualityType quality,int price)
	{
		this.carLevel = carLevel;
		this.runTorque = runTorque;
		this.lostSpeed = lostSpeed;
		this.clothDegree = clothDegree;
		this.maxSpeed = maxSpeed;
		this.speedAdd = speedAdd;
		this.specialType = specialType;
		this.quality = quality;
		this.price = price;
		// Derived rather than passed in: this is the CarControl.GetCarRotate speed term at speed
		// 10, so clothDegree 1 gives 10^1.001 ≈ 10.02.
		this.lostClothDegree = Mathf.Pow (Mathf.Pow (10, clothDegree), 1.001f);
	}
}
