/// <summary>
/// A good that adds one to currentBoxAmount when collected.
/// </summary>
public class MagicBoxObject : GoodObject {

	protected override void collect() {
		GameManager.Instance.currentBoxAmount ++;
	}
}
