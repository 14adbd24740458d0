using UnityEngine;
using Xunit;

public class TennisCourtTests
{
	[Fact]
	public void EdgesCountAsInsideAndServiceBoxesLieOnTheServersDiagonal()
	{
		Assert.True(TennisCourt.InRect(TennisCourt.UserField, new Vector3(TennisCourt.singlesideline, 5, -TennisCourt.baseline)));
		Assert.True(TennisCourt.InOpponentsField(new Vector3(0, 0, 0)));
		Assert.False(TennisCourt.InUsersField(new Vector3(0, 0, 0.01f)));
		Assert.False(TennisCourt.InOpponentsField(new Vector3(4.2f, 0, 3)));
		Assert.True(TennisCourt.InRect(TennisCourt.OpponentBigField, new Vector3(4.2f, 0, 3)));
		// The user serving from the right (x > 0) aims across at negative x, and the opponent's
		// right box is seen from its own side.
		Assert.True(TennisCourt.InRect(TennisCourt.OpponentLittleRightField, new Vector3(-2, 0, 3)));
		Assert.True(TennisCourt.InRect(TennisCourt.UserLittleRightField, new Vector3(2, 0, -3)));
		Assert.True(TennisCourt.InRect(TennisCourt.OpponentLittleRightField, TennisCourt.OpponentLittleRightFieldForHit.center));
		Assert.True(TennisCourt.InRect(TennisCourt.UserLittleLeftField, new Vector3(TennisCourt.UserLittleLeftFieldForHit.center.x, 0, TennisCourt.UserLittleLeftFieldForHit.center.y)));
		Assert.False(TennisCourt.InRect(TennisCourt.UserLittleLeftField, new Vector3(0.5f, 0, -3)));
	}
}
