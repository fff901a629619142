/*
 * Drives a car with three wheel colliders from keyboard input. Update turns the rear wheel's rpm
 * into carCurrentSpeed, calls PCControl when no car is being selected, and spins the wheel meshes
 * at that rpm. PCControl chooses Run, Back or InitMotorTorque for throttle, and CarTurn or
 * TurnInit for steering. Each of these reads the speed computed earlier in the same Update.
 * GetCarDrag and GetCarRotate shape torque and steering from the carData entry picked in Awake,
 * while a repeating TerrainCheck and the collision callback end the run through
 * GameScene.instance.
 */
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public Rigidbody carRigidbody;
	public WheelCollider wheelBack;
	public WheelCollider wheelL;
	public WheelCollider wheelR;

	public Transform wheelBackLTransform;
	public Transform wheelBackRTransform;

	public Transform wheelLTransform;
	public Transform wheelRTransform;

	public GameObject run2EffectGameObject;

	public float carCurrentSpeed;//当前车辆的行驶速度，用于展示和逻辑判断

	private float carSpeedChange;//将马达转数转换为真实行驶速度的系数

	private float carBrakeForce = 80;//车辆倒车的驱动力
	private float carRotateSpeed = 30;//车辆默认的左右行驶速度

	public bool isAddTorque = false;//疾速加油后，可以一段时间的高速运行
	public bool isBreak = false;
	public bool isRun = false;
	private float carMaxRotate = 20;//车辆最大偏移角度
	private float torque = 4;

	private float terrainTimer;//掉落到地表后计时

	public clCarData carData;
	// Use this for initialization
	void Awake ()
	{
		// Awake runs before Start and Update, so carData is set before any torque or steering code
		// reads it.
		carData = GameData.carDatas [GameData.CurrentSelectCar];
	}

	void Start ()
	{
		Transform carChild = transform.GetChild (0);
		//子物体中心点随父物体运动而偏移（此处用Y坐标代表差量，X和Z都为0）
		carRigidbody.centerOfMass = new Vector3 (0, wheelBack.transform.localPosition.y - wheelBack.radius + carChild.localPosition.y, 0);

		// Converts rpm to speed: rpm × 60 gives revolutions per hour, times the circumference 2πr,
		// divided by 1000, which is km/h if the radius is in metres. For example, radius 0.35
		// gives 60·0.7·π/1000 ≈ 0.132, so 500 rpm reads as about 66.
		carSpeedChange = 60 * wheelBack.radius * 2 * Mathf.PI / 1000;

		// Checks ground contact every 0.1 s rather than every frame; DoGameEnd cancels it by the
		// same method name.
		InvokeRepeating ("TerrainCheck", 0.1f, 0.1f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Takes the sign of rpm, so rolling backwards gives a negative speed, which Back and
		// InitMotorTorque test against.
		carCurrentSpeed = wheelBack.rpm * carSpeedChange;
		//判断是数键盘还是选择车辆	
		if (!GameData.isSelectCar) {
			PCControl ();
		
		}


		// Degrees turned this frame: rpm × 360 / 60 is degrees per second, then multiplied by
		// deltaTime.
		float angle = wheelBack.rpm * 360 * Time.deltaTime / 60;
		if (wheelBackLTransform != null) {
			wheelBackLTransform.Rotate (new Vector3 (angle, 0, 0));
		}
		if (wheelBackRTransform != null) {
			wheelBackRTransform.Rotate (new Vector3 (angle, 0, 0));
		}

		wheelLTransform.Rotate (new Vector3 (angle, 0, 0));
		wheelRTransform.Rotate (new Vector3 (angle, 0, 0));
	}

	/// <summary>
	/// 控制车辆前进后退
	/// </summary>
	private void PCControl ()
	{
		if (!GameScene.instance.isPlay) {
			return;
		}

		// Both flags are cleared each frame, so they stay true only while W or S is held;
		// GetCarRotate reads isRun.
		isBreak = false;
		isRun = false;
		if (Input.GetKey (KeyCode.W) || Input.GetKey (KeyCode.S)) {
			if (Input.GetKey (KeyCode.W)) {
				Run ();
				if (GameScene.instance.controlPanel.run2GameObject.activeSelf) {
					run2EffectGameObject.SetActive (true);
				} else {
					run2EffectGameObject.SetActive (false);
				}
			} else {
				Back ();
			}
		} else {
			// With no throttle key, the car coasts under drag and the stop sound is cut.
			InitMotorTorque ();
			GameScene.instance.stopAudioSource.Stop ();
			run2EffectGameObject.SetActive (false);
		}

		//前后轮左右旋转
		if (Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.D)) {
			if (Input.GetKey (KeyCode.A)) {
				CarTurn (-1);
			} else {
				CarTurn (1);
			}
		} else {
			TurnInit ();
		}
	}

	public void Run ()
	{
		InitMotorTorque ();
		
		// InitMotorTorque has just reset the brake, so a brake of 50 is applied only while the
		// wheel still turns backwards under forward throttle.
		if (wheelBack.rpm < 0) {
			wheelBack.brakeTorque = 50;
		}


		
		// Drive torque is runTorque, times 1.5 while isAddTorque is set, minus the signed drag.
		// For example, runTorque 100 boosted, at speed 40 with lostSpeed 1.2, gives 150 − 40^1.2 ≈
		// 150 − 83.7 = 66.3.
		wheelBack.motorTorque = carData.runTorque * (isAddTorque ? 1.5f : 1f) - GetCarDrag ();
		
		isRun = true;
		GameData.PlayGameSound (enSound.RunSound);


	}

	

	public void Back ()
	{
		InitMotorTorque ();
		
		// While the car still moves forward, S brakes, and the brake sound starts only once the
		// truncated speed is at least 1; reverse torque applies only at zero or negative speed.
		if (carCurrentSpeed > 0) {
			wheelBack.brakeTorque = 50;
			if ((int)carCurrentSpeed > 0) {
				GameData.PlayGameSound (enSound.BreakSound);
			}
			
		} else {
			GameScene.instance.stopAudioSource.Stop ();
			// Speed is zero or negative here, so the drag is negative and subtracting it weakens
			// the −80 reverse torque as reverse speed grows.
			wheelBack.motorTorque = -carBrakeForce - GetCarDrag ();
		}
		
		isBreak = true;
	}

	

	public void InitMotorTorque ()
	{
		wheelBack.motorTorque = 0;
		wheelBack.brakeTorque = 0;
		// Below 20, which includes any reverse speed, the drag magnitude is used as brake torque.
		// At 20 or more, a motor torque of −drag/4 slows the car instead.
		if (carCurrentSpeed < 20) {
			wheelBack.brakeTorque = Mathf.Abs (GetCarDrag ());
		} else {
			wheelBack.motorTorque = -GetCarDrag () / torque;
		}
	}

	/// <summary>
	/// 车辆左右旋转
	/// </summary>
	public void CarTurn (int direction)
	{
		WheelHit wheelData;
		wheelBack.GetGroundHit (out wheelData);
		// No ground hit under the rear wheel means the car is in the air, so the body is yawed
		// directly at 30 degrees per second.
		if (wheelData.collider == null) {
			transform.Rotate (0, carRotateSpeed * direction * Time.deltaTime, 0);
		} else {
			//模拟标准车，没有差速，后轮没有旋转角度，前轮有旋转角度
			float angle = direction * GetCarRotate ();
			
			// Both front colliders get the same angle, and the mesh parents are turned to match so
			// the visuals follow the colliders.
			wheelL.steerAngle = angle;
			wheelR.steerAngle = angle;
			
			wheelLTransform.parent.localRotation = Quaternion.Euler (new Vector3 (0, angle, 0));		
			wheelRTransform.parent.localRotation = Quaternion.Euler (new Vector3 (0, angle, 0));			

		}
	}

	/// <summary>
	/// The full 20-degree lock holds until the speed term reaches lostClothDegree, which equals the
	/// term at speed 10 under throttle. Above that point the lock shrinks in proportion: with
	/// clothDegree 1 at speed 20 it becomes 20·10.02/20.06 ≈ 10. Off throttle the exponent is
	/// scaled by 0.8, so the crossover moves to about 17.8.
	/// </summary>
	private float GetCarRotate ()
	{
		
		float carRotate = carMaxRotate;
		if (wheelBack.rpm != 0) {
			float abscarSpeed = Mathf.Abs (carCurrentSpeed);
			//当前速度的衰减系数次幂需要大于车辆的衰减值才生效，速度相对而言太低时，不增加衰减
			float speedDegree = Mathf.Pow (Mathf.Pow (abscarSpeed, carData.clothDegree * (isRun ? 1 : 0.8f)), 1.001f);
			if (speedDegree >= carData.lostClothDegree) {
				carRotate = carMaxRotate * carData.lostClothDegree / speedDegree;
			}
			
		}
		return carRotate;
	}

	/// <summary>
	/// Returns |speed|^lostSpeed carrying the sign of the speed. Below 20 the magnitude is held at
	/// 20^lostSpeed so drag does not fade at low speed, and zero speed returns 0.
	/// </summary>
	private float GetCarDrag ()
	{
		float drag=  Mathf.Abs (carCurrentSpeed);
		if (drag >= 20) {
			return Mathf.Pow (drag, carData.lostSpeed) * carCurrentSpeed / drag;
		} else if(drag >0)
		{
			//低速时，做数值修正
			return  Mathf.Pow (20, carData.lostSpeed) * carCurrentSpeed / drag;
		}
		return 0;
	}
	
	//角度归零
	public void TurnInit ()
	{
		// Called every frame without a steering key, so the steering angle never carries over once
		// A or D is released.
		wheelL.steerAngle = 0;
		wheelR.steerAngle = 0;
		wheelLTransform.parent.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));		
		wheelRTransform.parent.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));			
	}

	/// <summary>
	/// 判断碰撞部件，碰撞到道路即可
	/// </summary>
	/// <param name="con">Con.</param>
	void OnCollisionEnter (Collision con)
	{
		// Only objects tagged Road count. The finish piece ends the run as a success, and the
		// bridge is left out of the direction check.
		if (con.gameObject.tag == "Road") {

			if (con.gameObject.name == "DT14_Finish") {
				DoGameEnd (false);
			} else if (con.gameObject.name != "Bridge") {
				// Road pieces on layer 8 point along their up axis; all others are taken to point
				// the opposite way, so the sign flips.
				int vectorUpValue = 1;
				if (con.gameObject.layer == 8) {
					vectorUpValue = 1;
				} else {
					vectorUpValue = -1;

				}
				//判断前进道路的方向和小车的方向的关系
				float value = Vector3.Dot (transform.forward, vectorUpValue * con.transform.up);
				//值为负数都属于逆行
				if (value < 0) {
					GameScene.instance.DoErrorDirection ();
				}
			}
		}
	}

	/// <summary>
	/// Stops the repeating ground check and locks the rear wheel with a brake of 250 before passing
	/// the result to GameScene.
	/// </summary>
	private void DoGameEnd (bool isFail)
	{
		CancelInvoke ("TerrainCheck");
		wheelBack.brakeTorque = 250; 
		GameScene.instance.DoGameEnd (isFail);
	}
	
	/// <summary>
	/// 地形检测，，2秒没有贴地行驶就会判断为掉落
	/// </summary>
	private void TerrainCheck ()
	{
		WheelHit wheelData;
		wheelBack.GetGroundHit (out wheelData);
		if (wheelData.collider != null) {
			if (wheelData.collider.gameObject.name == "Terrain") {
				//赋值
				if (terrainTimer == 0) {
					terrainTimer = Time.time;
				}

				// More than 2 s after first touching Terrain the run fails: first contact at 10.0
				// and a check at 12.1 ends it.
				if (Time.time - terrainTimer > 2) {
					terrainTimer = 0f;
					DoGameEnd (true);
				}
			} else if (wheelData.collider.gameObject.tag == "Road") {
				terrainTimer = 0;
			}
		}
	}
}
