/*
 * Hot-seat play is checked by having two players alternate frames on one lane. The main test
 * checks that each player keeps a separate running total and row, that only the multiplayer finish
 * event is sent, and that the winner display picks the higher final score and makes that player's
 * scoreboard the active one. The theories check three more things: the player count is clamped to
 * one through eight and gives one scoreboard and one row per player; a tie goes to player 1 and an
 * all-zero result names player 0; and a number key stores the selected skin in that player's slot.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class HotSeatPlayersTests : GameTest {
    // One player's frame, then the turn flow hands the lane to the next player.
    static void Turn(GameManager gm, int a, int b) {
        Throw(gm, a);
        Throw(gm, b);
        gm.AdvancePlayer();
    }

    [Fact]
    public void TwoPlayersTakeTurnsKeepTheirOwnScoresAndTheBetterOneWins() {
        GameManager gm = Lane();
        gm.IncrementPlayerCount();
        gm.NewGame();
        // Each player gets six frames. Player 1 throws 3 then 4, which is 7 a frame, and player 2
        // throws 4 and 4, which is 8 a frame. The last pass skips AdvancePlayer, so the game ends
        // on player 2's final throw.
        for (int frame = 0; frame < 6; frame++) {
            Turn(gm, 3, 4);
            // After player 1's turn, index 1 is active and is labelled "player 2", and no finish
            // event has fired mid-game.
            Assert.Equal(1, gm.currentPlayer);
            Assert.Equal("player 2", gm.uiMenuManager.frameResultsDisplay.playerText.Text);
            Assert.DoesNotContain("GameFinishedMP", gm.turnFlowFSM.SentEvents);
            Throw(gm, 4);
            Throw(gm, 4);
            if (frame < 5) gm.AdvancePlayer();
        }
        Assert.Equal(2, gm.uiFramesList.Count);
        // Running totals rise by 7 a frame for player 1, reaching 42 after six frames, and by 8
        // for player 2, reaching 48.
        Assert.Equal(new[] { 7, 14, 21, 28, 35, 42 }, gm.frameManagerList[0].frameTotalScore);
        Assert.Equal(new[] { 8, 16, 24, 32, 40, 48 }, gm.frameManagerList[1].frameTotalScore);
        Assert.EndsWith("3 4 . [42]", LaneScene.RowText(gm.uiFramesList[0]));
        Assert.EndsWith("4 4 . [48]", LaneScene.RowText(gm.uiFramesList[1]));
        // The multiplayer finish event is the last one sent, and the single-player "GameFinished"
        // never appears.
        Assert.Equal("GameFinishedMP", LastEvent(gm));
        Assert.DoesNotContain("GameFinished", gm.turnFlowFSM.SentEvents);

        PlayerScoreboardEnding ending = Make<PlayerScoreboardEnding>();
        Run(0.1f);
        ending.DisplayWinner();
        Assert.Equal("player\n2\nwins!", gm.uiMenuManager.frameResultsDisplay.playerWinText.Text);
        // Player 2 won, so the scoreboard at index 1 becomes gm.frameManager.
        Assert.Same(gm.frameManagerList[1], gm.frameManager);
    }

    /// <summary>
    /// The count starts at 1. Three increments give 4, nine increments stop at the cap of 8, and
    /// two decrements (presses -2) stay at the floor of 1.
    /// </summary>
    [Theory]
    [InlineData(3, 4)]
    [InlineData(9, 8)]
    [InlineData(-2, 1)]
    public void ThePlayerCountStaysWithinOneToEightAndEachPlayerGetsARow(int presses, int players) {
        GameManager gm = Game();
        TextPlayerCount label = Make<TextPlayerCount>(null, "Count");
        Run(0.1f);
        // The absolute value of presses is the number of presses and its sign chooses increment or
        // decrement. The label is refreshed after each press.
        for (int i = 0; i < System.Math.Abs(presses); i++) {
            if (presses > 0) gm.IncrementPlayerCount(); else gm.DecrementPlayerCount();
            label.UpdatePlayerCount();
        }
        Assert.Equal(players.ToString(), label.text3d.Text);
        gm.NewGame();
        Assert.Equal(players, gm.frameManagerList.Count);
        Assert.Equal(players, gm.uiFramesList.Count);
    }

    /// <summary>
    /// A 48-48 tie names player 1. A 0-0 result names player 0, and Max(winner - 1, 0) keeps the
    /// expected active scoreboard at index 0.
    /// </summary>
    [Theory]
    [InlineData(48, 48, 1)]
    [InlineData(0, 0, 0)]
    public void ATieGoesToTheEarlierPlayerAndNoScoreHasNoWinner(int first, int second, int winner) {
        GameManager gm = Game();
        gm.IncrementPlayerCount();
        gm.NewGame();
        gm.frameManagerList[0].finalScore = first;
        gm.frameManagerList[1].finalScore = second;
        PlayerScoreboardEnding ending = Make<PlayerScoreboardEnding>();
        Run(0.1f);
        ending.DisplayWinner();
        Assert.Equal("player\n" + winner + "\nwins!", gm.uiMenuManager.frameResultsDisplay.playerWinText.Text);
        Assert.Same(gm.frameManagerList[System.Math.Max(winner - 1, 0)], gm.frameManager);
    }

    [Fact]
    public void ANumberKeyPutsTheSelectedSkinInThatPlayersSlot() {
        GameManager gm = Game();
        gm.multiplayerSkins = new SkinScriptableObject[8];
        Make<MultiplayerSkinSelector>();
        Run(0.1f);
        // Alpha3 maps to slot index 2. gm.defaultSkin must be set, and slot 2 must be the only one
        // of the eight slots that holds it.
        Hold(KeyCode.Alpha3);
        Assert.NotNull(gm.defaultSkin);
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 8).Where(i => gm.multiplayerSkins[i] == gm.defaultSkin));
    }
}
