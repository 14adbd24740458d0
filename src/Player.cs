/*
 * Drives one tennis player, user or opponent by playerType, through a serve state and a rally
 * state. StartManual must run first to find the ball and touch input and set up animations;
 * UpdateManual then runs each frame. The opponent reuses the user's movement code by mirroring its
 * transform through the court centre around the call. After each hit or serve, the striker sends
 * CalculteOpponentsHitPosition to the other player's object, which sets the spot that player runs
 * to while the ball comes toward it.
 */
using UnityEngine;

public enum PlayerType { User, Opponent, None };
public enum PlayerState { Innings, Play };

public class Player : MonoBehaviour
{
	public Vector3 HandPositionDelta = new Vector3(-0.065f, 1f, 0.46f);
	public float MoveSpeedFactor = 0.09f;
	public float TimeAfterHitForInnings = 0.85f;
	public float MaxInningsTime = 1.8f;
	public float TimeAfterHit = 0.3f; // сколько должно пройди времени после удара сопернику, чтобы могли ударить по мячу

	public float GoBackSpeedFactor = 0.7f; // отходить назад медленне
	public float GoRotateSpeedMinStep = 5f; // если крутимся - за один кадр столько
	public float GoMaxAngle = 35f; // насколько можно повернуть издалека

	public const float InningsDeltaDistanceFromBaseLine = 0.5f; // на сколько инения дальше ближнего края кортов

	public float OpponentsWaitingBeforeInnings = 1f;
	public int BrainHitOpponentFactor = 5; // мозг противника
	public PlayerType playerType = PlayerType.None;

	protected Ball ball;
	protected PlayerState playerState = PlayerState.Play;
	private float opponentsWaitingBeforeInnings;
	public float CanHitXZDistance = 2f; // максимальное расстояние по горизонтали, когда можно делать удар
	public float CanHitHeight = 3f; // максимальное расстояние в высоту, когда можно ударить
	public float CanHitBackDistance = 1f; // максимальное расстояние назад, когда можно ударить

	private ScreenTouch screenTouch;
	private Vector3 opponentsHitPosition;

	private int GiftizCounter;
	private bool GiftizMissionAcomplished;

	private int hitedinnings;

    public void StartManual()
    {
        screenTouch = (ScreenTouch) FindObjectOfType(typeof(ScreenTouch));
        ball = (Ball) FindObjectOfType(typeof(Ball));

        animation["hitright"].layer = -1;
        animation["hitright"].speed = 2.0f;

        animation["hitleft"].layer = -1;
        animation["hitleft"].speed = 2.0f;

        // Negating the walk speed makes the clip play backwards for stepping back, and 1.75 then
        // speeds it up.
        animation["walk"].speed = -animation["walk"].speed;
		animation["walk"].speed *= 1.75f;
    }

	/// <summary>
	/// Builds four candidates around the ball's landing spot: shifted forward or back along the
	/// ball's direction by its z velocity (scaled by 0.15 for the opponent, 0.3 for the user) and
	/// one unit to either side. Candidate 1 beats 0 on plain distance; 2 and 3 win only if closer
	/// than candidate 0 by more than betterPositionDir. With distances 5, 4, 3.5 and 4.5, candidate
	/// 1 wins first, then 3.5+1 &lt; 5 picks 2, and 4.5+1 is not below 5.
	/// </summary>
	private void CalculteOpponentsHitPosition()
	{
		Vector3[] positions = new Vector3[4];
		Vector3 ballDir2;
		if (playerType == PlayerType.Opponent)
			ballDir2 = 0.15f*ball.rigidbody.velocity.z*ball.BallMovingUnitVector;
		else
			ballDir2 = 0.3f*ball.rigidbody.velocity.z*ball.BallMovingUnitVector;
        Vector3 positionAdd1 = new Vector3(-1.0f, 0, 1.0f);
		Vector3 positionAdd2 = new Vector3(1.0f, 0, 1.0f);

		float betterPositionDir = 1f;
		positions[0] = ball.FallingPosition + ballDir2 + positionAdd1;
		positions[1] = ball.FallingPosition + ballDir2 + positionAdd2;
		positions[2] = ball.FallingPosition - ballDir2 + positionAdd1;
		positions[3] = ball.FallingPosition - ballDir2 + positionAdd2;
		int bestpos = 0;
		if (Vector3.Distance(transform.position, positions[1]) < Vector3.Distance(transform.position, positions[0]))
			bestpos = 1;
		for (int i=2;i<4;i++)
		{
			if (Vector3.Distance(transform.position, positions[i]) + betterPositionDir <
				Vector3.Distance(transform.position, positions[0]))
				bestpos = i;
		}

		opponentsHitPosition = positions[bestpos];

	}

	private bool IsItOpponentsHittingTime()
	{
		// BrainHitOpponentFactor/2 is integer division, so the default 5 passes 2.
		if (!Helpful.RandFrom(BrainHitOpponentFactor/2)) return false;
		// When the ball rises faster than it travels in z, the opponent waits until the ball is
		// above a random height of 2.2 to 2.6.
		if (ball.rigidbody.velocity.y > ball.rigidbody.velocity.z)
		{
			//preferes to hit only high balls
			if (ball.transform.position.y < Random.Range(2.2f, 2.6f)) return false;
		}
		// No swing while NumberFallFromInnings is still zero.
		if (ball.NumberFallFromInnings == 0) return false;
		// If the ball lands outside the opponent's field, one more RandFrom check can skip the
		// hit.
		if (!TennisCourt.InRect(TennisCourt.OpponentField, ball.FallingPosition))
			if (Helpful.RandFrom(BrainHitOpponentFactor/2)) return false;

		return Helpful.XZDist(transform.position, ball.transform.position) < CanHitXZDistance;
	}

    public void UpdateManual()
    {
        // Nothing moves while the time scale is zero.
        if (Time.timeScale == 0.0f) return;
        if (playerType == PlayerType.User)
        {
            switch (playerState)
            {
                case PlayerState.Innings:
                    // можно ударить
                    if (screenTouch.HasTouch)
                        HitFromInning();
                    // InningsUpdate runs every frame in this state; it carries the toss on to the
                    // strike and switches back to Play.
                    InningsUpdate();
                    break;
                case PlayerState.Play:
                    if (ball.BallMovingTo == PlayerType.User)
                    {
                        // обычный удар
                        MoveAutoUser(opponentsHitPosition);
                        // HasTouch clears its flag when read, and it comes after the distance
                        // test, so a swipe made out of reach stays pending until the ball is
                        // within CanHitXZDistance.
                        if (Helpful.XZDist(transform.position, ball.transform.position) < CanHitXZDistance && screenTouch.HasTouch)
						{
							// missionComplete fires once, on the qualifying hit after the counter
							// reaches 5 (the sixth such hit); the flag stops it from firing again.
							if (!GiftizMissionAcomplished && GiftizCounter >= 5)
							{
								GiftizBinding.missionComplete();
								Debug.Log("GIFTZ MISSION YOU ARE NOW ABLE TO PLAY" + GiftizCounter);
								GiftizMissionAcomplished = true;
							}
							GiftizCounter += 1; 
                            UserHit(screenTouch.Speed);
						}
                    }
                    // противник ударил по мячу
                    else if (ball.BallMovingTo == PlayerType.Opponent) MoveAutoUser(TennisCourt.UserMiddlePosition);
                    // удар еще не был сделан
                    else animation.Play("idle");
                    break;
            }
        }

        if (playerType == PlayerType.Opponent)
        {
            switch (playerState)
            {
                case PlayerState.Innings:
                    // можно подавать
                    InningsUpdate();
                    // The opponent waits OpponentsWaitingBeforeInnings seconds, refilled by
                    // SetAsInninger, before tossing; once the toss has happened, later calls to
                    // HitFromInning have no effect.
                    if (opponentsWaitingBeforeInnings > 0f)
                    {
                        opponentsWaitingBeforeInnings -= Time.deltaTime;
                        return;
                    }
                    HitFromInning();
                    break;
                case PlayerState.Play:
                    if (ball.BallMovingTo == PlayerType.Opponent)
                    {
                        // обычный удар
                        MoveAuto(opponentsHitPosition);
                        
						// The opponent keeps running to its target and swings only in frames where
						// IsItOpponentsHittingTime allows it.
						if (IsItOpponentsHittingTime())
							OpponentHit(1);

                    }
                    // противник ударил по мячу
                    else if (ball.BallMovingTo == PlayerType.User) MoveAuto(TennisCourt.OpponentMiddlePosition);
                    // удар еще не был сделан
                    else animation.Play("idle");
                    break;
            }
        }
    }

	/// <summary>
	/// Scales difficulty. Example with factor 0.5: reach halves, speed becomes 0.75 of itself, and
	/// BrainHitOpponentFactor 5 rises by 5 to 10. With factor 1.5 it drops by min(3, 5) = 3 to 2;
	/// it never falls below 2. A lower BrainHitOpponentFactor makes the opponent return and aim more
	/// often. With factor 1 all are unchanged.
	/// </summary>
	public void MultiplyPlayerParameters(float factor)
	{
		CanHitXZDistance *= factor;
		MoveSpeedFactor *= (factor + 1f) * 0.5f;		
		BrainHitOpponentFactor -= Mathf.Min(BrainHitOpponentFactor - 2, 
			(int)(-(1f - factor) * 10f));
	}

	/// <summary>
	/// Moves in the user's frame, facing +z: axis inputs from -1 to 1 scale a step of
	/// MoveSpeedFactor per sixtieth of a second, so 0.09 at 60 frames per second moves 0.09 each
	/// frame. Backward input slows both axes by GoBackSpeedFactor. With no ball in flight, only the
	/// idle pose is set.
	/// </summary>
	public void MoveManualPlayer(float horizontal, float vertical)
	{
		if (ball.BallMovingTo == PlayerType.None)
		{
			if (!IsHitting)
				animation.Play("idle");
			return;
		}

		Vector3 pos = transform.position;
		if (vertical > 0)
			pos.z += Time.deltaTime * 60f * MoveSpeedFactor * vertical;
		else
			pos.z += Time.deltaTime * 60f * MoveSpeedFactor * vertical * GoBackSpeedFactor;
		if (vertical >= 0)
			pos.x += Time.deltaTime * 60f * MoveSpeedFactor * horizontal;
		else
			pos.x += Time.deltaTime * 60f * MoveSpeedFactor * horizontal * GoBackSpeedFactor;
		transform.position = pos;
		
		// change rotation
		float angle = transform.rotation.eulerAngles.y;
		// Maps the 0 to 360 yaw into -180 to 180, so 350 becomes -10 and the clamp to GoMaxAngle
		// works on both sides.
		if (angle > 180) angle -= 360;
		// Moving right-forward or left-back turns one step one way, and the mirror cases turn the
		// other way; for example -10 with right-forward input becomes -5.
		if (horizontal > 0 && vertical >= 0 || 
			horizontal < 0 && vertical < 0) 
		{
			angle = angle + GoRotateSpeedMinStep;
		}
		if (horizontal < 0 && vertical >= 0 || 
			horizontal > 0 && vertical < 0) 
		{
			angle = angle - GoRotateSpeedMinStep;
		}
		// Moving straight forward or back eases the angle toward 0 by one step without going past
		// it.
		if (horizontal == 0 && vertical != 0)
		{
			if (angle < 0) angle = Mathf.Min(angle + GoRotateSpeedMinStep, 0);
			if (angle > 0) angle = Mathf.Max(angle - GoRotateSpeedMinStep, 0);
		}
		if (angle > GoMaxAngle) angle = GoMaxAngle;
		if (angle < -GoMaxAngle) angle = -GoMaxAngle;
		transform.rotation = Quaternion.Euler(0, angle, 0);

		if (vertical > 0 || (vertical == 0 && horizontal != 0))
			animation.Play("run");
		else if (vertical < 0)
		{
			// The walk clip plays backwards because StartManual negates its speed, so a clip
			// sitting at time 0 is moved to its end before it plays.
			if (animation["walk"].time == 0f) animation["walk"].time = animation["walk"].length;
			animation.Play("walk");
		}
		else
			animation.Play("idle");
	
		// Clamping after the move keeps the player inside UserMovementArea; for the opponent this
		// runs in mirrored coordinates.
		transform.position = Helpful.SetInRect(TennisCourt.UserMovementArea, transform.position);

		Vector3 lookPos = new Vector3(ball.transform.position.x, 
			transform.position.y, ball.transform.position.z);
		// Faces the ball only when it is well ahead: a player at z -10 turns for a ball at z -7
		// because 7 < 8, but not for a ball at z -9.
		if (Mathf.Abs(lookPos.z) < Mathf.Abs(transform.position.z) * 0.8f)
			transform.LookAt(lookPos);
	}

	public void MoveManualOpponent(float horizontal, float vertical)
	{
		// Mirrors the opponent into the user's half and turns it 180 degrees, moves it with
		// negated input so world directions stay the same, then mirrors it back; without the
		// second call the opponent would stay on the wrong side.
		ReverseTransform();
		MoveManualPlayer(-horizontal, -vertical);
		ReverseTransform();
	}

	/// <summary>
	/// Turns a target into unit axis inputs. Within 2×MoveSpeedFactor (0.18 by default) it stops,
	/// takes its standard facing and idles. Each axis ignores gaps up to MoveSpeedFactor, so an x
	/// gap of 0.05 gives no sideways input. It does nothing during a swing.
	/// </summary>
	public void MoveAutoUser(Vector3 pos)
	{
		if (IsHitting) return;
		if (Vector3.Distance(transform.position, pos) <= MoveSpeedFactor * 2)
		{
			transform.rotation = Helpful.PlayerRightAngle(playerType);
			animation.Play("idle");
			return;
		}
		float horizontal = 0;
        float vertical = 0;
        if (pos.x > transform.position.x + MoveSpeedFactor) horizontal = 1;
        if (pos.x < transform.position.x - MoveSpeedFactor) horizontal = -1;
        if (pos.z > transform.position.z + MoveSpeedFactor) vertical = 1;
        if (pos.z < transform.position.z - MoveSpeedFactor) vertical = -1;
		MoveManualPlayer(horizontal, vertical);
	}

	/// <summary>
	/// Uses the same steering as MoveAutoUser, but routes the move through the mirrored opponent
	/// move.
	/// </summary>
	public void MoveAuto(Vector3 pos)
	{
		if (IsHitting) return;
		if (Vector3.Distance(transform.position, pos) <= MoveSpeedFactor * 2)
		{
            transform.rotation = Helpful.PlayerRightAngle(playerType);
            animation.Play("idle");
            return;
		}
		float horizontal = 0;
        float vertical = 0;
        if (pos.x > transform.position.x + MoveSpeedFactor) horizontal = 1;
        if (pos.x < transform.position.x - MoveSpeedFactor) horizontal = -1;
        if (pos.z > transform.position.z + MoveSpeedFactor) vertical = 1;
        if (pos.z < transform.position.z - MoveSpeedFactor) vertical = -1;
		MoveManualOpponent(horizontal, vertical);

	}

	public void UserHit(int speedLevel)
	{
		// No swing until ball.TimeAfterHit exceeds TimeAfterHit, 0.3 by default.
		if (ball.TimeAfterHit <= TimeAfterHit) return;
		animation.Stop();
		// The swing plays even when the ball is out of reach, with its side chosen from the ball's
		// x relative to the player; only the tests below decide whether the ball is struck.
		if (transform.position.x < ball.transform.position.x) animation.Play("hitright");
		else animation.Play("hitleft");

		transform.rotation = Quaternion.identity;

		// The ball may be at most CanHitBackDistance behind the user along z, must be below
		// CanHitHeight and within CanHitXZDistance horizontally.
		if (transform.position.z - ball.transform.position.z < CanHitBackDistance)
			if (ball.transform.position.y < CanHitHeight)
				if (Helpful.XZDist(ball.transform.position, transform.position) <= CanHitXZDistance)
					{
                        ball.HitTo(PlayerType.Opponent, speedLevel, 0);
						// The opponent object then works out where to meet the return.
						GameObject.Find("Opponent").SendMessage("CalculteOpponentsHitPosition");
					}
		
	}

	public void OpponentHit(int speedLevel)
    {
        animation.Stop();
		if (transform.position.x > ball.transform.position.x) 
			animation.Play("hitleft");
		else 
			animation.Play("hitright");
		
		transform.rotation = Quaternion.Euler(0, 180, 0);

		// Mirrors the user's test: the opponent faces -z, so behind means a larger z.
		if (ball.transform.position.z - transform.position.z < CanHitBackDistance)
        if (ball.transform.position.y < CanHitHeight)
		if (Helpful.XZDist(ball.transform.position, transform.position) <= CanHitXZDistance)
		{
            // Unlike the user, this passes BrainHitOpponentFactor as the third argument of HitTo.
            ball.HitTo(PlayerType.User, speedLevel, BrainHitOpponentFactor);
			GameObject.Find("User").SendMessage("CalculteOpponentsHitPosition");
		}
    }

    /// <summary>
    /// True while either swing clip plays; automatic movement pauses during that time.
    /// </summary>
    public bool IsHitting
    {
        get
        {
            return animation.IsPlaying("hitleft") || animation.IsPlaying("hitright");
        }
    }

    public bool RightInnings { get; set; }

    public void SetBallFromFarFromEye()
    {
        // Parks the ball far below the court with no motion, so it is out of view before the serve
        // toss.
        ball.transform.position = new Vector3(0, -1000f, 0);
        ball.rigidbody.velocity = Vector3.zero;
        ball.rigidbody.angularVelocity = Vector3.zero;
    }
	public void SetBallInPlayerHand()
	{
		Vector3 delta = HandPositionDelta;
		// The hand offset is mirrored in x and z for the opponent, who faces the other way.
		if (playerType == PlayerType.Opponent)
		{
			delta.x = -delta.x;
			delta.z = -delta.z;
		}
        ball.transform.position = transform.position + delta;
        ball.rigidbody.velocity = Vector3.zero;
        ball.rigidbody.angularVelocity = Vector3.zero;
	}

    /// <summary>
    /// Starts a serve: hitedinnings goes back to 0, and the player is placed 3.615 left or right of
    /// centre at z -12.4 in the user's frame (centred in Single mode), mirrored through the origin
    /// for the opponent. The wait timer is refilled and the ball parked.
    /// </summary>
    public void SetAsInninger(bool rightInnings)
    {
		playerState = PlayerState.Innings;
		hitedinnings = 0;
		RightInnings = rightInnings;
		float deltax = -3.615f;

		if (RightInnings) deltax = - deltax;
		if (GameParameters.gameMode == GameMode.Single) deltax = 0f;

		gameObject.transform.position = GetFieldPosition
			(new Vector3(deltax, 0, -12.4f)
			, playerType);
        gameObject.transform.rotation = StandartRotation(playerType);
		opponentsWaitingBeforeInnings = OpponentsWaitingBeforeInnings;
        SetBallFromFarFromEye();
    }

	/// <summary>
	/// Places the receiving player on the same side spot in Play state; starting from identity
	/// rotation, ReverseTransform both mirrors the opponent's position and turns it 180 degrees.
	/// </summary>
	public void SetAsWaitingInning(bool rightInnings)
	{
		transform.rotation = Quaternion.identity;
		RightInnings = rightInnings;
		
		float deltax = -3.615f;
		
		if (RightInnings) deltax = - deltax;
		if (GameParameters.gameMode == GameMode.Single) deltax = 0f;
		
		transform.position = new Vector3(deltax, 
			0, -12.4f);
		if (playerType == PlayerType.Opponent)
			ReverseTransform();
		playerState = PlayerState.Play;
	}

	/// <summary>
	/// hitedinnings tracks the serve: 0 before the toss, 1 after tossing, 2 once InningsUpdate
	/// strikes the ball, so repeat calls have no effect.
	/// </summary>
	public void HitFromInning()
	{
		if (hitedinnings == 0)
		{
			SetBallInPlayerHand();
			animation.Play("innings");
			ball.hitUpForInnings();
			ball.NumberFallFromInnings = 0;
			hitedinnings = 1;
		}
	}

	/// <summary>
	/// Keeps x inside one half of the singles court: a user serving from the left or an opponent
	/// serving from the right stays in -singlesideline to 0, and every other case stays in 0 to
	/// singlesideline.
	/// </summary>
	private void NormalizeInningsPosition()
	{
		Vector3 position = transform.position;
		if (playerType == PlayerType.User && !RightInnings ||
			playerType == PlayerType.Opponent && RightInnings)
		{
			if (position.x > 0) position.x = 0;
			if (position.x < -TennisCourt.singlesideline) position.x = -TennisCourt.singlesideline;
		}
		else
		{
			if (position.x < 0) position.x = 0;
			if (position.x > TennisCourt.singlesideline) position.x = TennisCourt.singlesideline;
		}
		transform.position = position;
	}

	public void InningsUpdate()
    {
		if (hitedinnings > 0)
		{
			// Play resumes when the serve clip ends or runs past MaxInningsTime (1.8 by default);
			// before that, at TimeAfterHitForInnings (0.85) the ball is struck once and
			// hitedinnings moves to 2.
			if (!animation.IsPlaying("innings") || animation["innings"].time >= MaxInningsTime)
				playerState = PlayerState.Play;
			else if (hitedinnings == 1 && animation["innings"].time >= TimeAfterHitForInnings)
			{
				ball.HitForInnings(playerType, RightInnings);
				hitedinnings = 2;
				// The receiver is told to work out where to meet the serve.
				if (playerType == PlayerType.User)			
					GameObject.Find("Opponent").SendMessage("CalculteOpponentsHitPosition");
				else if (playerType == PlayerType.Opponent)
					GameObject.Find("User").SendMessage("CalculteOpponentsHitPosition");
			}
		}
		else
		{
			// Before the toss, the ball stays parked and the waiting pose plays.
			SetBallFromFarFromEye();
			animation.Play("beforeinnings");
		}
    }


    private Quaternion StandartRotation(PlayerType playerType)
    {
        return playerType == PlayerType.Opponent
            ? Quaternion.Euler(0, 180, 0)
            : Quaternion.identity;
    }

    /// <summary>
    /// For the opponent, a point given in the user's frame is mirrored through the court centre in
    /// x and z.
    /// </summary>
    private Vector3 GetFieldPosition(Vector3 position, PlayerType type)
    {
        if (type == PlayerType.Opponent)
        {
            position.x = -position.x;
            position.z = -position.z;
        }
        return position;
    }

	/// <summary>
	/// Mirrors the position through the origin in x and z and adds 180 degrees of yaw; applying it
	/// twice restores the original.
	/// </summary>
	private void ReverseTransform()
	{
		Vector3 pos = transform.position;
		pos.z = -pos.z; pos.x = -pos.x;
		transform.position = pos;
		
		pos = transform.rotation.eulerAngles;
		pos.y += 180f; 
		transform.rotation = Quaternion.Euler(pos);
	}
}
