/*
 * Spins its object about one chosen axis while playAtStart is set and can grow it from zero to
 * full scale with a tween over scaleTime seconds, at enable when scaleAtStart is set or later
 * through StartAnimation.
 */
using UnityEngine;

public class ObjectRotator : MonoBehaviour {


	public enum Direction
	{
		X,Y,Z
	};

	[SerializeField]
	private bool scaleUpAnimation;

	[SerializeField]
	private bool playAtStart;

	[SerializeField]
	private bool scaleAtStart;

	[SerializeField]
	private float scaleTime = 3;

	public Direction direction;
	public float rotationSpeed;

	void OnEnable () 
	{
		if(scaleAtStart)
		{
			StartAnimation();
		}

		if(scaleUpAnimation)
		{
			// Without scaleAtStart the object stays at zero scale until StartAnimation is called.
			transform.localScale = Vector3.zero;
		}
	}
	
	void Update () 
	{
		if(playAtStart)
		{
			// Builds a unit axis, e.g. Y gives (0,1,0), so rotationSpeed is degrees per second
			// about that axis.
			transform.Rotate (new Vector3((direction == Direction.X) ? 1 : 0, (direction == Direction.Y) ? 1 : 0 , (direction == Direction.Z) ? 1 : 0) * Time.deltaTime * rotationSpeed);
		}
	}

	public void StartAnimation()
	{
		if(scaleUpAnimation)
		{
			transform.localScale = Vector3.zero;
			TweenScale.Begin(gameObject,scaleTime,Vector3.one);

		}
	}
}
