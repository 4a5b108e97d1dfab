using System.Linq;
using Example;
using Xunit;

public class ScoreRowTests : GameTest {
    [Fact]
    public void TheRowShowsMarksAndTotalsAndTheBannersShowStrikesAndSpares() {
        GameManager gm = Lane();
        FrameResultsDisplay banners = gm.uiMenuManager.frameResultsDisplay;
        banners.strike.SetActive(false);
        banners.spare.SetActive(false);
        foreach (int pins in new[] { 10, 7, 3, 9, 0 }) Throw(gm, pins);
        Assert.StartsWith("X . [20] | 7 / [39] | 9 0 [48] | . . [] |", LaneScene.RowText(gm.uiFrames));
        Assert.True(banners.strike.activeSelf);
        Assert.True(banners.spare.activeSelf);
        Assert.Equal((1, 1), (Stat(gm, "s_Strikes"), Stat(gm, "s_Spares")));
    }

    [Theory]
    [InlineData(new[] { 10, 10, 10 }, "X X X [60]", 3, 0)]
    [InlineData(new[] { 6, 4, 5 }, "6 / 5 [19]", 0, 1)]
    [InlineData(new[] { 10, 4, 6 }, "X 4 / [24]", 1, 1)]
    [InlineData(new[] { 3, 4 }, "3 4 . [7]", 0, 0)]
    [InlineData(new[] { 2, 1, 3 }, "2 / X [7]", 1, 1, GameType.Mega3)]
    public void TheFinalFrameMarksEachStrikeAndSpareOnce(int[] finalThrows, string finalBox, int strikes, int spares, GameType type = GameType.Super10) {
        GameManager gm = Lane();
        gm.CurrentGameType = type;
        gm.ResetLane();
        Run(0.5f);
        foreach (int pins in Enumerable.Repeat(0, 10).Concat(finalThrows)) Throw(gm, pins);
        Assert.EndsWith("| " + finalBox, LaneScene.RowText(gm.uiFrames));
        Assert.Equal((strikes, spares), (Stat(gm, "s_Strikes"), Stat(gm, "s_Spares")));
    }
}
