// Replacement for the touch-input classes (ObserverCollider, ObserverTouch and
// ObserverColliderTouchEventHandler): a MonoBehaviour on a touchable object whose TouchDown and
// TouchUp events the host raises for a touch on that object.
using UnityEngine;

public delegate void ObserverColliderTouchEventHandler(ObserverTouch source);

// One touch: the collider that was touched.
public class ObserverTouch
{
	public ObserverCollider TouchCollider;
}

public class ObserverCollider : MonoBehaviour
{
	public event ObserverColliderTouchEventHandler TouchDown, TouchUp;

	// Called by the host when a touch starts on this object.
	public void RaiseTouchDown()
	{
		if (TouchDown != null)
			TouchDown(new ObserverTouch { TouchCollider = this });
	}

	// Called by the host when a touch ends on this object.
	public void RaiseTouchUp()
	{
		if (TouchUp != null)
			TouchUp(new ObserverTouch { TouchCollider = this });
	}
}
