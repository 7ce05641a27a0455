using UnityEngine;

/// <summary>
/// The nine rails in PassabilityMatrix order: index = row * 3 + column, rows top, middle, bottom,
/// columns left, centre, right. The bottom row lies at y 0, the top row two heights above it.
/// </summary>
public class RailsManager : MonoBehaviour {

	public static RailsManager Instance;

	public float railsWidth = 2f;
	public float railsHeight = 2f;

	void Awake()
	{
		Instance = this;
	}

	private Vector3 railPosition(int lineId)
	{
		return new Vector3((lineId % 3 - 1) * railsWidth, (2 - lineId / 3) * railsHeight, 0);
	}

	public Vector3 getCargoPosition(Vector3 shift, int lineId)
	{
		return shift + railPosition(lineId);
	}

	public Vector3 getCoinsPosition(Vector3 shift, int lineId)
	{
		return shift + railPosition(lineId);
	}

	/// <summary>
	/// The rail at position's x and y, or -1 between rails.
	/// </summary>
	public int getRailsId(Vector3 position)
	{
		for (int i = 0; i < 9; i++)
		{
			Vector3 rail = railPosition(i);
			if (Mathf.Abs(position.x - rail.x) < 0.1f && Mathf.Abs(position.y - rail.y) < 0.1f)
			{
				return i;
			}
		}
		return -1;
	}

	public string getNegativeDirection(string direction)
	{
		switch (direction)
		{
			case "left": return "right";
			case "right": return "left";
			case "top": return "bottom";
			case "bottom": return "top";
		}
		return string.Empty;
	}

	/// <summary>
	/// The rail next to lineId in direction, or -1 at the grid's edge or for an unknown direction.
	/// </summary>
	public int getNeighbourRail(int lineId, string direction)
	{
		int row = lineId / 3;
		int column = lineId % 3;
		switch (direction)
		{
			case "left": return column > 0 ? lineId - 1 : -1;
			case "right": return column < 2 ? lineId + 1 : -1;
			case "top": return row > 0 ? lineId - 3 : -1;
			case "bottom": return row < 2 ? lineId + 3 : -1;
		}
		return -1;
	}
}
