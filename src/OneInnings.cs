/*
 * Referees a single point. Match calls StartManual once, then StartNew for each point, and
 * UpdateManual every frame. UpdateManual has three delays. endTime runs after a first-serve fault
 * and then reserves with Service 2. The ending state waits for the win or lose animations.
 * endTime2 runs after those animations and then sets Ended. While play runs, it updates both
 * players and checks faults and losses against the ball's counters.
 */
using UnityEngine;

public class OneInnings : MonoBehaviour
{
	/// <summary>
	/// Pause in seconds before a second serve.
	/// </summary>
	const float EndTime = 1f;
	Player user;
	Player opponent;
	Ball ball;
	bool ending;
	PlayerType currentInninger;
	bool gridCollided;
	bool firsthitfinished;
	float endTime;
	float endTime2;

	public bool Ended { get; private set; }
	public bool Play { get; private set; }
	public PlayerType Winner { get; private set; }
	public int Service { get; private set; }

	public void StartManual()
	{
		user = Helpful.FindUser();
		opponent = Helpful.FindOpponent();
		ball = (Ball)FindObjectOfType(typeof(Ball));
		Ended = true;
		Play = false;
		Winner = PlayerType.None;
		Service = 0;
	}

	public void UpdateManual()
	{
		// The post-point delay is checked first; once it runs out, Ended lets Match score the
		// point.
		if (endTime2 > 0)
		{
			user.animation.Play("idle");
			opponent.animation.Play("idle");
			endTime2 -= Time.deltaTime;
			if (endTime2 <= 0)
				Ended = true;
			return;
		}
		if (endTime > 0)
		{
			user.animation.Play("idle");
			opponent.animation.Play("idle");
			endTime -= Time.deltaTime;
			if (endTime <= 0)
			{
				StartNew(currentInninger, user.RightInnings);
				// Service must be set after StartNew, which resets it to 1.
				Service = 2;
			}
			return;
		}

		if (!Play)
		{
			user.animation.Play("idle");
			opponent.animation.Play("idle");
			return;
		}

		if (ending)
		{
			// The first animation to stop starts the 1.5 s delay, and from the next frame the
			// branch above takes over.
			if (!user.animation.isPlaying)
			{
				endTime2 = 1.5f;
				user.animation.Play("idle");
			}
			if (!opponent.animation.isPlaying)
			{
				endTime2 = 1.5f;
				opponent.animation.Play("idle");
			}
			return;
		}
		user.UpdateManual();
		opponent.UpdateManual();

		if (ball.LastBallCollisionIsGrid())
			gridCollided = true;

		// After the ball heads back toward the server, the serve is finished and the serve-fault
		// checks stop.
		if (ball.BallMovingTo == currentInninger)
			firsthitfinished = true;

		bool userLose = UserLose();
		bool opponentLose = OpponentLose();

		// The else binds to the inner if: a fault on the first serve only starts the reserve
		// delay, while on the second serve it loses the point.
		if (UserWrongInnigs())
			if (Service == 2)
				userLose = true;
			else
				endTime = EndTime;

		if (OpponentWrongInnigs())
			if (Service == 2)
				opponentLose = true;
			else
				endTime = EndTime;

		// Both results are applied in turn, so if both sides lose in the same frame the Winner
		// ends as Opponent.
		if (opponentLose)
		{
			ending = true;
			Winner = PlayerType.User;
			if (GameParameters.gameMode != GameMode.Training)
			{
				GameObject.Find("Applause").audio.Play();
				user.animation.Play("win");
				opponent.animation.Play("lose");
			}
		}
		if (userLose)
		{
			ending = true;
			Winner = PlayerType.Opponent;
			if (GameParameters.gameMode != GameMode.Training)
			{
				GameObject.Find("Applause").audio.Play();
				user.animation.Play("lose");
				opponent.animation.Play("win");
			}
		}
	}

	public void StartNew(PlayerType type, bool rightInnings)
	{
		ending = false;
		Ended = false;
		Play = true;
		Service = 1;
		gridCollided = false;
		firsthitfinished = false;
		endTime = endTime2 = 0;
		Winner = PlayerType.None;

		currentInninger = type;
		// The ball is cleared before the players are placed for the serve.
		ball.Clear();

		if (type == PlayerType.User)
		{
			user.SetAsInninger(rightInnings);
			opponent.SetAsWaitingInning(rightInnings);
		}
		else
		{
			opponent.SetAsInninger(rightInnings);
			user.SetAsWaitingInning(rightInnings);
		}

		if (GameParameters.gameMode == GameMode.Training)
			GameObject.Find("MessageBox").SendMessage("ShowMessage");
	}

	public void EndPlay()
	{
		this.Play = false;
	}

	/// <summary>
	/// Judges the serve while the user serves or the ball heads to the opponent. The first bounce
	/// in the opponent's big field is a fault after a Grid contact, or when it misses the little
	/// field on the serve side.
	/// </summary>
	private bool UserWrongInnigs()
	{
		if (ending)
			return false;

		if (firsthitfinished)
			return false;

		if (currentInninger != PlayerType.User && ball.BallMovingTo != PlayerType.Opponent)
			return false;

		if (ball.NumberFall == 1 && gridCollided &&
			TennisCourt.InRect(TennisCourt.OpponentBigField, ball.LastFallCoordiantes))
			return true;


		if (ball.NumberFall == 1 && TennisCourt.InRect(TennisCourt.OpponentBigField, ball.LastFallCoordiantes))
		{
			if (user.RightInnings && !TennisCourt.InRect(TennisCourt.OpponentLittleRightField, ball.LastFallCoordiantes) ||
				!user.RightInnings && !TennisCourt.InRect(TennisCourt.OpponentLittleLeftField, ball.LastFallCoordiantes))
				return true;
		}

		return false;
	}

	private bool OpponentWrongInnigs()
	{
		// In training the opponent can never fault.
		if (GameParameters.gameMode == GameMode.Training)
			return false;

		if (ending)
			return false;

		if (firsthitfinished)
			return false;

		if (currentInninger != PlayerType.Opponent && ball.BallMovingTo != PlayerType.User)
			return false;

		if (ball.NumberFall == 1 && gridCollided &&
			TennisCourt.InRect(TennisCourt.UserBigField, ball.LastFallCoordiantes))
			return true;


		if (ball.NumberFall == 1 && TennisCourt.InRect(TennisCourt.UserBigField, ball.LastFallCoordiantes))
		{
			if (opponent.RightInnings && !TennisCourt.InRect(TennisCourt.UserLittleRightField, ball.LastFallCoordiantes) ||
				!opponent.RightInnings && !TennisCourt.InRect(TennisCourt.UserLittleLeftField, ball.LastFallCoordiantes))
				return true;
		}


		return false;
	}

	private bool UserLose()
	{
		if (ending)
			return false;

		// A second HitTo toward the same side is a double hit by the user.
		if (ball.BallMovingTo == PlayerType.Opponent && ball.samePlayerHitedDouble)
			return true;

		//Опонент уронил мяч не в своем поле
		if (ball.BallMovingTo == PlayerType.Opponent && ball.NumberFall == 1 && !TennisCourt.InOpponentsField(ball.LastFallCoordiantes))
			return true;

		//Игрок уронил второй раз
		if (ball.BallMovingTo == PlayerType.User && ball.NumberFall > 1)
			return true;

		//Игрок начал накануне своей очереди отбивать ни к кому не пришедший мяч
		if (ball.BallMovingTo == PlayerType.Opponent && currentInninger == PlayerType.Opponent && ball.NumberFallFromInnings == 0)
			return true;

		return false;
	}

	private bool OpponentLose()
	{
		if (ending)
			return false;

		// Mirrors UserLose with the sides swapped.
		if (ball.BallMovingTo == PlayerType.User && ball.samePlayerHitedDouble)
			return true;

		//Игрок уронил мяч не в своем поле
		if (ball.BallMovingTo == PlayerType.User && ball.NumberFall == 1 && !TennisCourt.InUsersField(ball.LastFallCoordiantes))
			return true;

		//Опонент уронил два раза
		if (ball.BallMovingTo == PlayerType.Opponent && ball.NumberFall > 1)
			return true;

		//Опонент начал накануне своей очереди отбивать ни к кому не пришедший мяч
		if (ball.BallMovingTo == PlayerType.User && currentInninger == PlayerType.User && ball.NumberFallFromInnings == 0)
			return true;

		return false;
	}
}
