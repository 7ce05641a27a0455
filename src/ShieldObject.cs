/// <summary>
/// A GoodObject subclass that declares no members of its own.
/// </summary>
public class ShieldObject : GoodObject {
}
