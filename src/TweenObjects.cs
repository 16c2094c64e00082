/*
 * Serializable data holders for position, rotation and alpha tweens. Each constructor sets the
 * matching tweenType, and each class keeps a public tweenValue plus a startValue backed by a
 * private field.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TweenPositionObject : BaseTweenObject
{
	public Vector3 tweenValue;
	/// <summary>
	/// Unity does not serialize this private field, so startValue is not saved with the object's
	/// serialized data.
	/// </summary>
	Vector3 _startValue;
	
	public TweenPositionObject()
	{
		tweenType = TweenType.TweenPosition;
	}
	
	public Vector3 startValue
	{
		get
		{
			return _startValue;
		}
		
		set
		{
			_startValue = value;
		}
	}
}

[System.Serializable]
public class TweenRotationObject : BaseTweenObject
{
	public Vector3 tweenValue;
	Vector3 _startValue;
	public TweenRotationObject()
	{
		tweenType = TweenType.TweenRotation;
	}
	
	public Vector3 startValue
	{
		get
		{
			return _startValue;
		}
		
		set
		{
			_startValue = value;
		}
	}
}

[System.Serializable]
public class TweenAlphaObject : BaseTweenObject
{
	public float tweenValue;
	float _startValue;
	public TweenAlphaObject()
	{
		tweenType = TweenType.TweenAlpha;
	}
	
	public float startValue
	{
		get
		{
			return _startValue;
		}
		
		set
		{
			_startValue = value;
		}
	}
}
