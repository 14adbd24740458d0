/*
 * Checks TennisCourt's rectangle tests on the ground plane. Centre turns a Rect into a point,
 * mapping its y to world z. Edges count as inside. The user's half lies at negative z, and the net
 * line z = 0 belongs to the opponent. The big field is wider than the opponent's field. Every
 * "ForHit" target centre falls within its matching field or service box.
 */
using UnityEngine;
using Xunit;

public class TennisCourtTests
{
	private static Vector3 Centre(Rect rect) { return new Vector3(rect.center.x, 0, rect.center.y); }

	[Fact]
	public void EdgesCountAsInsideAndServiceBoxesLieOnTheServersDiagonal()
	{
		// The corner of the singles sideline and the user's baseline counts as inside. The height
		// of 5 has no effect.
		Assert.True(TennisCourt.InRect(TennisCourt.UserField, new Vector3(TennisCourt.singlesideline, 5, -TennisCourt.baseline)));
		Assert.True(TennisCourt.InOpponentsField(new Vector3(0, 0, 0)));
		// Even 0.01 past the net is outside the user's half.
		Assert.False(TennisCourt.InUsersField(new Vector3(0, 0, 0.01f)));
		Assert.False(TennisCourt.InOpponentsField(new Vector3(4.2f, 0, 3)));
		Assert.True(TennisCourt.InRect(TennisCourt.OpponentBigField, new Vector3(4.2f, 0, 3)));
		// Serving from the right (x > 0 for the user) aims across the net at negative x; the
		// opponent's right and left are seen from its own side.
		Assert.True(Centre(TennisCourt.OpponentLittleRightField).x < 0);
		Assert.True(Centre(TennisCourt.UserLittleRightField).x > 0);
		// Aiming at the centre of a ForHit rect must land inside the service box it is meant for.
		Assert.True(TennisCourt.InRect(TennisCourt.OpponentLittleRightField, Centre(TennisCourt.OpponentLittleRightFieldForHit)));
		Assert.True(TennisCourt.InRect(TennisCourt.OpponentLittleLeftField, Centre(TennisCourt.OpponentLittleLeftFieldForHit)));
		Assert.True(TennisCourt.InRect(TennisCourt.UserLittleRightField, Centre(TennisCourt.UserLittleRightFieldForHit)));
		Assert.True(TennisCourt.InRect(TennisCourt.UserLittleLeftField, Centre(TennisCourt.UserLittleLeftFieldForHit)));
		Assert.True(TennisCourt.InUsersField(Centre(TennisCourt.UserFieldForHit)));
		Assert.True(TennisCourt.InOpponentsField(Centre(TennisCourt.OpponentFieldForHit)));
	}
}
