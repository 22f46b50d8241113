using UnityEngine;

/// <summary>
/// The friend: walks its waypoints in turn and tells the level at each one, then waits there for
/// a time within the range of SetWaitTime before going on. After the last waypoint it stands.
/// </summary>
public class AIProtector : MonoBehaviour
{
    public float speed;
    public float rangeSq;
    public Transform[] waypoints;
    public LEVELCNTRL level;

    int nextWP;
    float minWait;
    float maxWait;
    float waitEnd;
    bool waiting;

    void Update()
    {
        if (waiting && Time.time < waitEnd) return;
        waiting = false;

        if (nextWP >= waypoints.Length) return;

        Vector3 target = waypoints[nextWP].position;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position != target) return;

        level.currentWP = nextWP;
        nextWP++;
        level.WaypointReached();

        // The level may set the wait in WaypointReached, so it is drawn only now
        waitEnd = Time.time + Random.Range(minWait, maxWait);
        waiting = true;
    }

    public void SetWaitTime(float min, float max)
    {
        minWait = min;
        maxWait = max;
    }

    // Called by name by the levels
    public void InterruptWait()
    {
        waiting = false;
    }
}
