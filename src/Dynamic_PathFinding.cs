/*
 * Steers an agent toward a target by rotation alone. PathFinding is called by other code with the
 * target, and it uses Time.deltaTime for its turns. When the line to the target is clear, the
 * agent faces the target directly. Otherwise it turns along obstacles using forward and side
 * raycasts. Start must run first, since it picks the turn sign and schedules the first flip.
 */
using System;
using UnityEngine;

[Serializable]
public class Dynamic_PathFinding : MonoBehaviour {
	public float timeToUncollideState = 1;
	public float timeToDirectionChange = 10;
	public float rotationSpeed = 90;
	public float sensDistance = 3;
	
	private bool inCollision = false;
	private bool frontCollision = false;
	private bool sideCollision = false;
	private bool noObstacles = false;
	private int dir = 1;
	
	private float uncollideTime = 0;
	private float directionChangeTime = 0;
	
	private Vector3 startPatrolPosition;
	
	public virtual void Start () {
		// The integer overload excludes its upper bound, so this yields -1 or 0; the next line
		// maps 0 to 1, leaving a turn sign of -1 or 1.
		dir = UnityEngine.Random.Range(-1,1);
		if (dir == 0) dir = 1;
		directionChangeTime = Time.time + timeToDirectionChange;
	}
	
	public virtual void PathFinding (GameObject target)
	{
		if (Physics.Linecast( transform.position, target.transform.position)) {
			noObstacles = false;
			RaycastHit hit = new RaycastHit();
			
			//only look at player
			if (!inCollision)
				transform.LookAt(new Vector3(target.transform.position.x,transform.position.y,target.transform.position.z));
			
			if (Physics.Raycast(transform.position, transform.forward,out hit, sensDistance)) {
				frontCollision = true;
				// Once set, inCollision stops the agent from turning back to face the target until
				// the side check below clears it.
				inCollision = true;
				transform.Rotate(Vector3.up, dir*rotationSpeed*Time.deltaTime);
			}
			else frontCollision = false;
			
			//Searching for a free path, if no obstacle is found under this condition enemy is uncolliding
			if (frontCollision == false && inCollision == true) {
				// Probes the side opposite the turn. A wall there keeps avoidance on and pushes
				// the release time forward by timeToUncollideState.
				if (Physics.Raycast(transform.position, -dir * transform.right,out hit, sensDistance)) {
					Debug.DrawRay(transform.position, transform.right, Color.red);
					sideCollision = true;
					uncollideTime = Time.time + timeToUncollideState;
				}
				else {
					transform.Rotate(Vector3.up, -dir*rotationSpeed*Time.deltaTime);
					sideCollision = false;
					if (sideCollision == false && Time.time > uncollideTime) inCollision = false;
				}
			}
			
			Debug.DrawRay(transform.position, transform.forward,Color.green);
			Debug.DrawLine(transform.position,target.transform.position, Color.yellow);
		} 
		else {
			transform.LookAt(new Vector3(target.transform.position.x,transform.position.y,target.transform.position.z));
			noObstacles = true;
			Debug.DrawLine(transform.position,target.transform.position, Color.blue);
		}
		
		if (Time.time > directionChangeTime && !noObstacles) {
			dir = -dir;
			// Flips the turn sign only while the target is blocked, and each later flip waits
			// twice the interval: with 10, the first flip comes 10 s after Start, then one every
			// 20 s.
			directionChangeTime = Time.time + timeToDirectionChange * 2;
		}
	}
}
