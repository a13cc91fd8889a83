using System.Text;
using Xunit;

public class GameServicesTests : SceneTest
{
    [Fact]
    public void RoomCarriesTextAsUtf8AndBytesUntilLeft()
    {
        // The last argument becomes the room's variant, as the room name's ending shows.
        GameServicesHelper.createRoomProgrammatically(1, 1, 0, 2);
        Assert.EndsWith("variant 2", GPGMultiplayer.room);
        GameServicesHelper.sendTextMessage("Shot, sir! ₹");
        GameServicesHelper.sendNonTextMessage(new byte[] { 1, 2 });
        // Text is sent as UTF-8 bytes, so the rupee sign comes back intact.
        Assert.Equal("Shot, sir! ₹", Encoding.UTF8.GetString(GPGMultiplayer.messages[0]));
        Assert.Equal(new byte[] { 1, 2 }, GPGMultiplayer.messages[1]);
        GameServicesHelper.leaveRoom();
        Assert.Null(GPGMultiplayer.room);

        GameServicesHelper.createRoomProgrammatically(2, 2, 0, 0);
        GameServicesHelper.cancelMatchMaking();
        Assert.Null(GPGMultiplayer.room);
    }

    [Fact]
    public void LeaderboardShowsBestScoreOfAllTime()
    {
        GameServicesHelper.submitScore("CgkIhighscores", 120);
        // A later, lower score does not replace the best of 120.
        GameServicesHelper.submitScore("CgkIhighscores", 80);
        GameServicesHelper.showLeaderboard("CgkIhighscores");
        Assert.Contains("Leaderboard CgkIhighscores (AllTime): best 120", log.ToString());
    }
}
