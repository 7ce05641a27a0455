using UnityEngine;

public class GarageController : MonoBehaviour {

	public delegate void FrameClickHandler(IStoreItemRenderer item);
}
