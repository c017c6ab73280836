// Stand-in for Unity's NavMeshAgent (engine stand-in): walks its transform straight toward the destination.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance, height = 2f, radius = 0.5f;
		public bool updateRotation = true;
		public int areaMask = -1;
		public Vector3 velocity;
		/// <summary>
		/// Always false in this stub, where the path is a straight line set at once, unlike Unity,
		/// which is true while a path is still being computed.
		/// </summary>
		public bool pathPending => false;
		Vector3 destination;
		bool hasPath;

		public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;
		public Vector3 desiredVelocity => hasPath && remainingDistance > stoppingDistance ? (destination - transform.position).normalized * speed : Vector3.zero;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		public void ResetPath()
		{
			hasPath = false;
		}

		public bool Warp(Vector3 position)
		{
			transform.position = position;
			hasPath = false;
			return true;
		}

		void Update()
		{
			Vector3 step = desiredVelocity * Time.deltaTime;
			float left = remainingDistance;
			if (step.magnitude > left)
			{
				step = step.normalized * left;
			}
			transform.position += step;
			velocity = Time.deltaTime > 0f ? step / Time.deltaTime : Vector3.zero;
			if (updateRotation && step.x * step.x + step.z * step.z > 0f)
			{
				transform.rotation = Quaternion.LookRotation(new Vector3(step.x, 0f, step.z));
			}
		}
	}
}
