using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
[AddComponentMenu("CarPhys/AIScripts/AICarScript")]
public class AICarScript : MonoBehaviour
{
	public AICarScript()
	{
		maxSteer = 15f;
		distFromPath = 20f;
		maxTorque = 50f;
		topSpeed = 150f;
		decellarationSpeed = 10f;
		nextWaypointPassRadius = 20;
	}

	public virtual void Start()
	{
		if (PlayerPrefs.GetString("SoundOn") == "True")
		{
			GetComponent<AudioSource>().Play();
		}
		else
		{
			GetComponent<AudioSource>().Pause();
		}
		GetComponent<Rigidbody>().centerOfMass = centerOfMass;
		// GetPath has to fill path here, because Update indexes path every frame while isControll
		// is set.
		GetPath();
	}

	public virtual void GetPath()
	{
		// GetComponentsInChildren also returns pathGroup's own Transform, so path[0] is the group
		// itself and the waypoints proper start at index 1.
		Array objects = pathGroup.GetComponentsInChildren(typeof(Transform));
		path = new Array();
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(objects);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform waypoint = (Transform)current;
			path.Add(waypoint);
			UnityRuntimeServices.Update(enumerator, waypoint);
		}
	}

	public virtual void EngineSound()
	{
		int i;
		float previousRatio;
		float currentRatio;
		float rpm;

		// Finds the first gear whose upper speed is above the current speed, or else the last gear.
		// The gearRatio values must be in ascending order.
		for (i = 0; i < gearRatio.Length - 1; i++)
		{
			if (gearRatio[i] > currentSpeed)
			{
				break;
			}
		}

		if (i == 0)
		{
			previousRatio = 0;
		}
		else
		{
			previousRatio = gearRatio[i - 1];
		}
		currentRatio = gearRatio[i];
		// Speed is mapped linearly across the current gear's band onto a pitch from 1 to 2. For
		// example, with gearRatio {20, 50, 80} and currentSpeed 35, the loop stops at i = 1, so
		// rpm = (35 - 20) / (50 - 20) + 1 = 1.5.
		rpm = (((currentSpeed - previousRatio) / (currentRatio - previousRatio)) + 1);
		if (PlayerPrefs.GetString("SoundOn") == "True")
		{
			GetComponent<AudioSource>().pitch = rpm;
		}
		else
		{
			GetComponent<AudioSource>().Pause();
		}
	}

	public virtual void Update()
	{
		if (isControll)
		{
			GetSteer();
			// GetSteer may have just advanced currentPathObj, so the body rotation aims at the
			// updated waypoint.
			Transform nextWaypoint = path[currentPathObj] as Transform;
			Vector3 relativePoint = transform.InverseTransformPoint(nextWaypoint.position);
			float steeringAngle = Mathf.Atan2(relativePoint.x, relativePoint.z) * Mathf.Rad2Deg;
			Vector3 steerAngleOnAxisY = new Vector3(0, steeringAngle, 0);
			// Scaling the bearing by deltaTime turns it into degrees per second. A waypoint 30° to
			// the right turns the body 0.5° in a 60 fps frame.
			Quaternion turn = Quaternion.Euler(steerAngleOnAxisY * Time.deltaTime);
			GetComponent<Rigidbody>().MoveRotation(GetComponent<Rigidbody>().rotation * turn);
			Move();
		}
		// This runs after Move so that, when isBreaking is set, its brake torque overrides the
		// throttle Move just applied.
		BreakingEffect();
		EngineSound();
	}

	public virtual void GetSteer()
	{
		Transform nextWaypoint = path[currentPathObj] as Transform;
		Vector3 relativePoint = transform.InverseTransformPoint(nextWaypoint.position);
		// x / magnitude is the sine of the bearing to the waypoint, so steer stays within
		// ±maxSteer. A waypoint at local (10, 0, 0) gives the full 15°.
		float steer = maxSteer * (relativePoint.x / relativePoint.magnitude);
		wheelFL.steerAngle = steer;
		wheelFR.steerAngle = steer;
		// The car moves on to the next waypoint once the current one is within distFromPath.
		if (!(relativePoint.magnitude > distFromPath))
		{
			currentPathObj++;
		}
		if (currentPathObj >= path.length)
		{
			// Wrapping to 1 rather than 0 skips the group's own Transform at the front of path.
			currentPathObj = 1;
		}
	}

	public virtual void Move()
	{
		// Speed comes from the rear-left wheel alone. With radius 0.4 and 500 rpm this gives 6 ×
		// 0.4 × 500 × 60 / 1000 = 72. It is set only here, so EngineSound keeps the last value
		// while isControll is false.
		currentSpeed = Mathf.Round(6 * wheelRL.radius * wheelRL.rpm * 60 / 1000);
		// While inSector is set neither branch runs, and the torques keep whatever values they
		// already had.
		if (!(currentSpeed > topSpeed) && !inSector)
		{
			wheelRL.motorTorque = maxTorque;
			wheelRR.motorTorque = maxTorque;
			wheelRL.brakeTorque = 0f;
			wheelRR.brakeTorque = 0f;
		}
		else if (!inSector)
		{
			wheelRL.motorTorque = 0f;
			wheelRR.motorTorque = 0f;
			wheelRL.brakeTorque = decellarationSpeed;
			wheelRR.brakeTorque = decellarationSpeed;
		}
	}

	public virtual void BreakingEffect()
	{
		if (isBreaking)
		{
			wheelRL.motorTorque = 0f;
			wheelRR.motorTorque = 0f;
			wheelRL.brakeTorque = decellarationSpeed;
			wheelRR.brakeTorque = decellarationSpeed;
			breakingMesh.material = activeBreakLight;
		}
		else
		{
			breakingMesh.material = idleBreakLight;
		}
	}

	public virtual void Main()
	{
	}

	public Vector3 centerOfMass;

	public Array path;

	public Transform pathGroup;

	public float maxSteer;

	public WheelCollider wheelFL;

	public WheelCollider wheelFR;

	public WheelCollider wheelRL;

	public WheelCollider wheelRR;

	public int currentPathObj;

	public float distFromPath;

	public float maxTorque;

	public float currentSpeed;

	public float topSpeed;

	public float decellarationSpeed;

	public Renderer breakingMesh;

	public Material idleBreakLight;

	public Material activeBreakLight;

	public bool isBreaking;

	public bool inSector;

	public bool isControll;

	/// <summary>
	/// These are ascending speed thresholds, one per gear. EngineSound reads gearRatio[0], so the
	/// array needs at least one entry.
	/// </summary>
	public int[] gearRatio;

	public float inputSteer;

	public int currentWaypoint;

	public int nextWaypointPassRadius;
}
