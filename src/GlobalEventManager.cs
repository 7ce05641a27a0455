/*
 * Static event hub: any code can subscribe to updateHeader, and updateAllHeders raises it, doing
 * nothing when there are no subscribers.
 */
using System;
using UnityEngine;

public class GlobalEventManager : MonoBehaviour
{
	public static event Action updateHeader;

	public static void updateAllHeders()
	{
		if (updateHeader != null)
		{
			updateHeader.Invoke();
		}
	}
}
