// Stand-in for the Unity engine (UnityEngine.AI): an agent that walks straight at its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool going;

        public bool SetDestination(Vector3 target) { destination = target; going = true; return true; }

        internal override void EngineUpdate()
        {
            float step = speed * Time.deltaTime;
            if (!going || step <= 0) return;
            Vector3 d = destination - transform.position;
            float dist = d.magnitude;
            // The agent faces its heading at once, unlike Unity, which turns it at angularSpeed
            // degrees per second.
            if (d.x * d.x + d.z * d.z > 1e-8f) transform.rotation = Quaternion.LookRotation(new Vector3(d.x, 0, d.z));
            if (dist <= step) { transform.position = destination; going = false; }
            else transform.position += d * (step / dist);
        }
    }
}
