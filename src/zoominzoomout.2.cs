/*
 * Each frame starts an iTween scale toward MaxScaleX and MaxScaleY over speed seconds, looping
 * ping-pong with a bounce ease.
 */
using UnityEngine;

public class zoominzoomout : MonoBehaviour 
{

	public int MaxScaleX;
	public int MaxScaleY;
	public float speed;
	
	GameObject gothis;
	
	void Start () 
	{
		gothis = gameObject;
	}
	
	void Update () 
	{
		
		iTween.ScaleTo(gothis, iTween.Hash("x", MaxScaleX, "y", MaxScaleY, 
		"time", speed, "easetype", iTween.EaseType.easeInOutBounce, "looptype", iTween.LoopType.pingPong));
	}
	
}
