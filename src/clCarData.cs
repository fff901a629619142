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
	public float rotateAngle;

	public float specialValue;//特殊属性的增加值
	public enCarSpecialType specialType;
	public int price;

	public enCarQualityType quality;//梯队

	/// <summary>
	/// The byte grade is stored as carLevel and starLevel as quality.
	/// </summary>
	public clCarData (byte grade, float runTorque, float lostSpeed,float clothDegree,float rotateAngle,float specialValue, enCarSpecialType specialType, enCarQualityType starLevel,int price)
	{
		this.carLevel = grade;
		this.runTorque = runTorque;
		this.lostSpeed = lostSpeed;
		this.clothDegree = clothDegree;
		this.rotateAngle = rotateAngle;
		this.specialValue = specialValue;
		this.specialType = specialType;
		this.quality = starLevel;
		this.price = price;
		// lostClothDegree is (10^clothDegree)^1.001, the threshold GetCarRotate compares speed
		// against; clothDegree 1 gives about 10.02.
		this.lostClothDegree = Mathf.Pow (Mathf.Pow (10, clothDegree), 1.001f);
	}
}
