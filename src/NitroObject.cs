/// <summary>
/// A good that only disappears when collected, with no reward of its own.
/// </summary>
public class NitroObject : GoodObject {
}
