/*
 * Falling star streak in which Fall places it near the top on a random side, aims it downward and
 * fades it in. Update then moves it at constant velocity and fades it out after 1.6 seconds.
 */
using UnityEngine;
using System;

public class FallingStar : MonoBehaviour 
{
	private float startTime;

	private float alpha;
	private float targetAlpha;

	private Vector2 velocity = new Vector2();
	private Vector2 position = new Vector2();

	private float speed = 3;

	private float maxtime = 1.6f;

	public void Fall()
	{
		startTime = Time.time;
		gameObject.SetActive(true);

		position.x = 1 + UnityEngine.Random.Range(2f, 4f);
		position.y = 2.1f;

		float angle = -130 - UnityEngine.Random.Range(0f, 35f);

		// The default path goes down-left from x 3 to 5 at -130 to -165 degrees; about half the
		// time it is mirrored to start at x -3 to -5, heading down-right at -20 to -45 degrees.
		if (UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f)
		{
			angle = -20 - UnityEngine.Random.Range(0f, 25f);
			position.x = -position.x;
		}

		transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));

		velocity.x = (float)Math.Cos(angle * Mathf.Deg2Rad) * speed;
        velocity.y = (float)Math.Sin(angle * Mathf.Deg2Rad) * speed;

		transform.localPosition = position;

		targetAlpha = 1;
	}

	private void Update()
	{
		position.x += velocity.x * Time.deltaTime;
		position.y += velocity.y * Time.deltaTime;

		transform.localPosition = position;

		alpha += (targetAlpha - alpha) / 10;

		if (Time.time - startTime > maxtime)
		{
			targetAlpha = 0;
		}

		Utils.SetGameObjectSpriteAlpha(gameObject, alpha);
	}
}
