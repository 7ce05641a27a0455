using UnityEngine;
using System.Collections;

/// <summary>
/// Moves its object along the rails: toward its rail's x and y, at its start z plus ShiftZ.
/// </summary>
public class MovementScript : MonoBehaviour {

	public int currentLine = 4;
	public string lastDirection = string.Empty;
	public bool inCollide = false;

	public float lineChangeSpeed = 10f;

	private float startZ;
	private bool stopped = false;
	private int stopCount = 0;

	public virtual void Start()
	{
		startZ = transform.position.z;
	}

	protected virtual float ShiftZ {
		get {
			return 0;
		}
	}

	public virtual void FixedUpdate()
	{
		if (!GameManager.Instance.IsPlaying) return;

		Vector3 target = RailsManager.Instance.getCargoPosition(Vector3.zero, currentLine);
		target.z = startZ + ShiftZ;
		transform.position = Vector3.MoveTowards(transform.position, target, lineChangeSpeed * Time.fixedDeltaTime);
	}

	/// <summary>
	/// False at the grid's edge, for an unknown direction, or while stopped unless forced. A push
	/// keeps lastDirection.
	/// </summary>
	public bool changeSlot(string direction, bool force = false, bool pushed = false)
	{
		if (stopped && !force) return false;

		int nextLine = RailsManager.Instance.getNeighbourRail(currentLine, direction);
		if (nextLine == -1) return false;

		currentLine = nextLine;
		if (!pushed) lastDirection = direction;
		return true;
	}

	public void StopMoving(bool stop, float seconds = 0)
	{
		stopped = stop;
		stopCount++;
		if (stop && seconds > 0)
		{
			StartCoroutine(resumeMoving(stopCount, seconds));
		}
	}

	private IEnumerator resumeMoving(int stopId, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		if (stopId == stopCount)
		{
			stopped = false;
		}
	}

	public virtual void ReplayAppearance()
	{
		currentLine = 4;
		StopMoving(false);
	}
}
