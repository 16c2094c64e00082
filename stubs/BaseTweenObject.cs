// Replacement for the base of the game's tween data classes (src/TweenObjects.cs): the TweenType
// enum and BaseTweenObject with its tweenType field.

public enum TweenType { TweenPosition, TweenRotation, TweenAlpha }

[System.Serializable]
public class BaseTweenObject
{
	public TweenType tweenType;
}
