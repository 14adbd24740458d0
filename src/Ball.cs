/*
 * Moves a tennis ball and tracks its bounces for the rally rules. Update counts down the time to
 * the planned landing and counts a fall when the ball leaves a bounding box, and OnCollisionEnter
 * counts a fall on "Ground" and slows the ball on "Ground" or "Grid". HitTo and HitForInnings pick
 * a target rectangle on the court. HitToRect picks a landing point inside it, from touch input, at
 * random, or from a tactic. HitFromTo then sets the launch velocity from NeedSpeed. Other code
 * reads NumberFall, samePlayerHitedDouble and the last collision to judge the point, and Clear
 * resets them between points.
 */
using System;
using UnityEngine;

public class Ball : MonoBehaviour
{
	/// <summary>
	/// Used only when the speed level is -1 (a serve): the z speed runs from InningsSpeedMin for a
	/// target at z = 0 to InningsSpeedMax for a target on the baseline.
	/// </summary>
	public float InningsSpeedMin = 20;
	public float InningsSpeedMax = 25;
	public AudioClip soundPlayerHitBall;
	public Vector3 InningsUpHitSpeed;
	// b = z speed abs value,  ball speed = base speed A + DistanceFactor*(speedB-speedA)
	public float[,] SpeedLevel = new float[,] {
		{ 8, 12, 0 }, 	// simple
		{ 13, 18, 1 },	// big round
		{ 23, 28, 2 },  // down give
		{ 33, 38, 4 }  // back to service
	};
	private ScreenTouch screenTouch;

	/// <summary>
	/// Inset from the rectangle edges, or a nudge toward its centre, so scatter is less likely to
	/// push the landing point outside.
	/// </summary>
	public float HitToRectDeltaSafe = 0.15f;

	public string lastCollision = String.Empty;


	public Vector3 LastFallCoordiantes;

	void Start()
	{
		screenTouch = (ScreenTouch)FindObjectOfType(typeof(ScreenTouch));
		Hited = false;
		BallMovingTo = PlayerType.None;
	}

	void Update()
	{
		UpdateHitParameters();

		// This test runs every frame, so both fall counters keep rising on each frame the ball
		// stays outside the box.
		if (transform.position.y < -5 || transform.position.y > 100 ||
			Mathf.Abs(transform.position.x) > 100 || Mathf.Abs(transform.position.z) > 100)
		{
			NumberFall++;
			NumberFallFromInnings++;
			LastFallCoordiantes = transform.position;
		}
	}
	public int NumberFall { get; set; }
	public int NumberFallFromInnings { get; set; }
	/// <summary>
	/// Set by HitTo when the ball is sent toward the side it was already heading to; only Clear
	/// resets it.
	/// </summary>
	public bool samePlayerHitedDouble { get; private set; }

	void OnCollisionEnter(Collision collision)
	{
		lastCollision = collision.gameObject.name;

		if (collision.gameObject.name == "Ground")
		{
			NumberFall++;
			NumberFallFromInnings++;
			LastFallCoordiantes = transform.position;
			// A ground bounce keeps 90% of the velocity, and a Grid contact below keeps 70%.
			rigidbody.velocity *= 0.9f;
		}
		else if (collision.gameObject.name == "Grid")
		{
			rigidbody.velocity *= 0.7f;
		}
	}

	public bool LastBallCollisionIsGrid()
	{
		return lastCollision == "Grid";
	}

	public float TimeBeforeFall { get; private set; }
	public float TimeAfterHit { get; private set; }
	public bool Hited { get; private set; }

	public Vector3 FallingPosition { get; private set; }
	public Vector3 BallMovingUnitVector { get; private set; }
	public PlayerType BallMovingTo { get; private set; }

	/// <summary>
	/// Launch velocity for a fixed z speed: the flight time is t = dz / vz, so vx = dx / t and vy =
	/// dy / t + g t / 2. For example, from z -10 to 10 at equal height with vz 20 and gravity
	/// -9.81, t = 1 and vy = 4.905. This needs pos2.z to differ from pos1.z.
	/// </summary>
	private Vector3 NeedSpeed(Vector3 pos1, Vector3 pos2, float zspeed)
	{
		if (pos2.z < pos1.z)
			zspeed = -zspeed;
		float y = ((pos2.y - pos1.y) * zspeed) / (pos2.z - pos1.z) + (-Physics.gravity.y * (pos2.z - pos1.z)) / zspeed / 2;
		float x = ((pos2.x - pos1.x) * zspeed) / (pos2.z - pos1.z);
		return new Vector3(x, y, zspeed);
	}

	private void HitFromTo(Vector3 fromPosition, Vector3 toPosition, int speedLevel)
	{
		float absZSpeed;

		if (speedLevel == -1)
			absZSpeed = InningsSpeedMin + Mathf.Abs(toPosition.z) / TennisCourt.baseline * (InningsSpeedMax - InningsSpeedMin);
		else
			absZSpeed = SpeedLevel[speedLevel, 0] + Mathf.Abs(toPosition.z) / TennisCourt.baseline * (SpeedLevel[speedLevel, 1] - SpeedLevel[speedLevel, 0]);

		transform.position = fromPosition;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.velocity = NeedSpeed(fromPosition, toPosition, absZSpeed);
		FallingPosition = toPosition;
		// UpdateHitParameters counts this down each frame and clears Hited when it reaches zero.
		TimeBeforeFall = Mathf.Abs((toPosition.z - fromPosition.z) / rigidbody.velocity.z);
		TimeAfterHit = 0;
		BallMovingUnitVector = Vector3.Normalize(toPosition - fromPosition);
		audio.PlayOneShot(soundPlayerHitBall);

		// The spin is zeroed above before the velocity is set, and this fixed spin is the final
		// value.
		rigidbody.angularVelocity = new Vector3(2, 0, 0);
	}



	/// <summary>
	/// The rectangle's x and width map to court x, and its y and height map to court z. When brain
	/// is nonzero and Helpful.RandFrom(brain) is true, the speed level and rectangle are replaced
	/// by a tactic before the point is chosen.
	/// </summary>
	private void HitToRect(Vector3 fromPosition, Rect rect, int speedLevel, int brain)
	{
		Vector3 newPosition;

		if (brain != 0 && Helpful.RandFrom(brain))
		{
			Player User = Helpful.FindUser();
			Player Opponent = Helpful.FindOpponent();

			if (this.transform.position.y > 2)
			{
				speedLevel = 2;
				rect.height = 6.4f;
			}
			// This check runs after the y > 2 check, so a ball above 2.5 ends at level 3 with a
			// 3.2 high rectangle.
			if (this.transform.position.y > 2.5f)
			{
				speedLevel = 3;
				rect.height = 3.2f;
			}

			if (User.transform.position.x > 0)
			{
				rect.width = 2.0575f;
			}
			else
			{
				rect.x = 2.0575f;
				rect.width = 2.0575f;
			}

			// One half of the tactics is a short shot at level 0 in a 0.2 high strip. The other
			// half is a 50% chance of a level 1 shot into a band starting at z -9.6, taken only
			// when both players stand in the given positions relative to the service line.
			if (Helpful.RandFrom(2))
			{
				if (User.transform.position.z > -TennisCourt.serviceline)
				{
					speedLevel = 0;
					rect.height = 0.2f;
				}
			}
			else
			{
				if (Opponent.transform.position.z < TennisCourt.serviceline)
				{
					if (User.transform.position.z > -TennisCourt.serviceline)
					{
						if (Helpful.RandFrom(2))
						{
							speedLevel = 1;
							rect.y = -9.6f;
							rect.height = 3.2f;
						}
					}
				}
			}
		}

		float delta;
		// Level -1 (serve) scatters by 0.1, and other levels use column 2 of SpeedLevel.
		if (speedLevel == -1)
			delta = 0.1f;
		else
			delta = SpeedLevel[speedLevel, 2];

		if (BallMovingTo == PlayerType.Opponent)
		{
			// The touch axes steer the shot around the centre, scaled by 1.5 widths and 2.5
			// heights. The result is not limited to the rectangle, and the delta-safe nudge only
			// moves it toward the centre.
			newPosition.x = rect.center.x + screenTouch.AxisHorizontal * rect.width * 1.5f;
			newPosition.x += UnityEngine.Random.Range(-delta, delta);
			newPosition.z = rect.center.y + screenTouch.AxisVertical * rect.height * 2.5f;
			newPosition.z += UnityEngine.Random.Range(-delta, delta);

			if (newPosition.x < rect.center.x)
				newPosition.x += HitToRectDeltaSafe;
			if (newPosition.x > rect.center.x)
				newPosition.x -= HitToRectDeltaSafe;
			if (newPosition.z > rect.center.y)
				newPosition.z -= HitToRectDeltaSafe;
			if (newPosition.z < rect.center.y)
				newPosition.z += HitToRectDeltaSafe;

			newPosition.y = 0;
		}
		else
		{
			// Otherwise the point is uniform inside the inset rectangle, plus scatter.
			newPosition.x = UnityEngine.Random.Range(rect.x + HitToRectDeltaSafe, rect.x + rect.width - HitToRectDeltaSafe);
			newPosition.x += UnityEngine.Random.Range(-delta, delta);
			newPosition.y = 0;
			newPosition.z = UnityEngine.Random.Range(rect.y + HitToRectDeltaSafe, rect.y + rect.height - HitToRectDeltaSafe);
			newPosition.z += UnityEngine.Random.Range(-delta, delta);
		}

		HitFromTo(fromPosition, newPosition, speedLevel);
	}


	private void UpdateHitParameters()
	{
		TimeBeforeFall -= Time.deltaTime;
		if (TimeBeforeFall <= 0)
			Hited = false;
		TimeAfterHit += Time.deltaTime;
	}


	public void HitTo(PlayerType type, int speedLevel, int brain)
	{
		// Two calls in a row toward the same side mark a double hit, which OneInnings treats as a
		// loss for the hitter.
		if (BallMovingTo == type)
			samePlayerHitedDouble = true;

		Hited = true;
		BallMovingTo = type;
		if (type == PlayerType.User)
			HitToRect(transform.position, TennisCourt.UserFieldForHit, speedLevel, brain);
		else
			HitToRect(transform.position, TennisCourt.OpponentFieldForHit, speedLevel, brain);
		// Falls restart from this hit, so NumberFall counts bounces on the receiving side.
		NumberFall = 0;
	}

	/// <summary>
	/// The type argument is the server, and the ball goes to Helpful.PlayerVS(type), into the
	/// little field for the given side. Training always aims at the user's whole field. Level -1
	/// and a brain of 0 skip the tactics.
	/// </summary>
	public void HitForInnings(PlayerType type, bool right)
	{
		Hited = true;
		BallMovingTo = Helpful.PlayerVS(type);
		var rect = new Rect();
		if (type == PlayerType.User)
			rect = right ? TennisCourt.OpponentLittleRightFieldForHit : TennisCourt.OpponentLittleLeftFieldForHit;
		else
			rect = right ? TennisCourt.UserLittleRightFieldForHit : TennisCourt.UserLittleLeftFieldForHit;
		if (GameParameters.gameMode == GameMode.Training)
			rect = TennisCourt.UserFieldForHit;
		HitToRect(transform.position, rect, -1, 0);
		NumberFall = 0;
	}

	public void hitUpForInnings()
	{
		rigidbody.velocity = InningsUpHitSpeed;
	}

	/// <summary>
	/// NumberFallFromInnings and LastFallCoordiantes are left unchanged here.
	/// </summary>
	public void Clear()
	{
		NumberFall = 0;
		Hited = false;
		TimeBeforeFall = 0;
		TimeAfterHit = 0;
		BallMovingTo = PlayerType.None;
		BallMovingUnitVector = Vector3.zero;
		samePlayerHitedDouble = false;
		lastCollision = String.Empty;
	}
}
