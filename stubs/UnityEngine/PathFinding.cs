// Stands in for the path-finding asset (ObstacleGrid / SteeringAgent / PathAgent / Interaction_* components): a plain stand-in that moves straight in x-z.
using UnityEngine;

public class ObstacleGridComponent : MonoBehaviour {
	public bool m_rasterizeEveryFrame;
}

public class SteeringAgentComponent : MonoBehaviour {
	public float m_arrivalDistance = 0.1f;
	public float m_slowingDistance = 0.5f;
	public float m_maxSpeed = 1f;
}

public class PathAgentComponent : MonoBehaviour {
	public void Init() { }
}

public class FootprintComponent : MonoBehaviour { }

/// <summary>Moves its object in x-z toward m_chaseObject at SteeringAgentComponent.m_maxSpeed (units/s), stopping exactly on it.</summary>
public class Interaction_Chase : MonoBehaviour {
	public GameObject m_chaseObject;

	void Update() {
		if (m_chaseObject == null || !m_chaseObject.activeInHierarchy) return;
		Rigidbody body = GetComponent<Rigidbody>();
		if (body != null && (body.constraints & (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ)) != 0) return;
		SteeringAgentComponent agent = GetComponent<SteeringAgentComponent>();
		float speed = agent != null ? agent.m_maxSpeed : 1f;
		Vector3 p = transform.position, to = m_chaseObject.transform.position;
		if (p.x == to.x && p.z == to.z) return;
		float dx = to.x - p.x, dz = to.z - p.z, dist = (float)System.Math.Sqrt(dx * dx + dz * dz), step = speed * Time.deltaTime;
		if (step >= dist) { p.x = to.x; p.z = to.z; }
		else { p.x += dx / dist * step; p.z += dz / dist * step; }
		transform.position = p;
	}
}

/// <summary>While enabled, walks in x-z toward random points within a few units of where it started.</summary>
public class Interaction_Wander : MonoBehaviour {
	const float Radius = 3f, Speed = 0.5f;
	bool started;
	Vector3 home, goal;

	void Update() {
		Vector3 p = transform.position;
		if (!started) { started = true; home = p; goal = Pick(); }
		float dx = goal.x - p.x, dz = goal.z - p.z, dist = (float)System.Math.Sqrt(dx * dx + dz * dz), step = Speed * Time.deltaTime;
		if (step >= dist) { p.x = goal.x; p.z = goal.z; goal = Pick(); }
		else { p.x += dx / dist * step; p.z += dz / dist * step; }
		transform.position = p;
	}

	Vector3 Pick() { return new Vector3(home.x + Random.Range(-Radius, Radius), home.y, home.z + Random.Range(-Radius, Radius)); }
}
