/*
 * Holds only the delegate type that StoreController's update event uses.
 */
using UnityEngine;

public class StoreItemRenderer : MonoBehaviour {

	public delegate void StoreItemUpdated(StoreItem item);
}
