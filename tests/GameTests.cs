/*
 * Drives the example the way lines of standard input would, through Program.Start, Program.Do and
 * Program.Screen, then checks behaviour fields and scene objects. Each test starts with
 * Program.Start, whose first load clears the objects of earlier tests. BallCntrl's static coin
 * count is not cleared, so the tests that check coins read it or set it first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests of this one class run one at a time.
public class GameTests
{
    static T Find<T>()
    {
        // First throws when no scene object has such a component.
        return Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    }

    static float Y(string name)
    {
        // The bot prefab left Engine.objects at the first load, so "Bot" here is a match's copy.
        return Engine.objects.First(o => o.name == name).transform.position.y;
    }

    static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Do(line);
        }
    }

    // The example's start, the menu's buttons, OnevsBot and the match's first frame.
    static BallCntrl Match(params string[] buttons)
    {
        Program.Start();
        Do(buttons.Append("OnevsBot").Append("1").ToArray());
        return Find<BallCntrl>();
    }

    [Fact]
    public void MenuButtonsSwitchPanels()
    {
        Program.Start();
        foreach (string button in new[] { "Player1", "Player2", "Skins" })
        {
            Do(button);
            Assert.Contains(button + "Pnl", Program.Screen());
            Assert.DoesNotContain("MainMenu", Program.Screen());
            Do("Cancel");
            Assert.DoesNotContain(button + "Pnl", Program.Screen());
            Assert.Contains("MainMenu", Program.Screen());
        }
    }

    [Fact]
    public void DifficultySetsTheBotsSpeedAndAIPx()
    {
        // Each level is pressed after VeryHard, so the checked values must come from that level's
        // own button.
        var levels = new (string, float, float)[] { ("VeryEasy", 0.001f, -1), ("Easy", 0.005f, 0), ("Normal", 0.02f, 0), ("Hard", 0.09f, -1), ("VeryHard", 0.2f, 2) };
        foreach (var (level, speed, AIPx) in levels)
        {
            BotCntrl bot = Match("VeryHard", level).BotC;
            Assert.Equal(speed, bot.speed);
            Assert.Equal(AIPx, bot.AIPx);
        }
    }

    [Fact]
    public void SkinShopBuysSelectsAndChoosesABall()
    {
        Program.Start();
        for (int n = 1; n <= 5; n++)
        {
            Assert.Equal(n == 1, Program.Screen().Contains("Select" + n));
            // For ball 1, "0" runs no frames: it is not bought, and Select1 already shows.
            Do(n > 1 ? "Buy_Ball_" + n : "0");
            Assert.Contains("Select" + n, Program.Screen());
            Do("Select_Ball_" + n);
            Assert.DoesNotContain("Select" + n, Program.Screen());
            Assert.Contains("Selected" + n, Program.Screen());
            Do("Selected_Ball_" + n);
            Assert.Equal(n - 1, Find<MenuCntrl>().SelectedSkin);
        }
    }

    [Fact]
    public void KeysAndButtonsMoveThePlayerWithinItsBound()
    {
        Match();
        Do("w 40");
        float top = Y("Player");
        Assert.InRange(top, 3.69f, 3.86f);
        // Twenty more frames with w held, then twenty idle, leave the paddle at the bound it
        // reached.
        Do("w 20", "20");
        Assert.Equal(top, Y("Player"));
        Do("s 10");
        float y = Y("Player");
        // Ten frames of s move it down 1.6, that is 0.16 a frame.
        Assert.Equal(top - 1.6f, y, 3);
        // Down keeps the paddle moving through later frames until notDown, and Up then moves it
        // back up.
        Do("Down", "10");
        Assert.True(Y("Player") < y);
        y = Y("Player");
        Do("notDown", "10");
        Assert.Equal(y, Y("Player"));
        Do("Up", "10");
        Assert.True(Y("Player") > y);
    }

    [Fact]
    public void BallTurnsOffThePaddleAndTheWall()
    {
        BallCntrl ball = Match();
        ball.direction = new Vector2(1, 0);
        // Heading right from the centre, the ball reaches the player's paddle at x 8 and returns
        // with direction.x -1 and speed 3.
        Do("250");
        Assert.Equal(-1, ball.direction.x);
        Assert.Equal(3, ball.speed);
        ball.direction = new Vector2(0, 1);
        // Heading straight up, the ball meets the top wall's lower edge at y 4.5, and its y
        // direction flips.
        Do("120");
        Assert.Equal(-1, ball.direction.y);
    }

    [Fact]
    public void BallPastAPaddleScoresForTheOtherAndStartsAgainFromTheCentre()
    {
        foreach (int side in new[] { 1, -1 })
        {
            BallCntrl ball = Match();
            // Side 1 passes the player on the right and scores for the bot. Side -1 passes the bot
            // and scores for the player.
            ball.direction = new Vector2(side, 0.3f);
            Do("300");
            Assert.Equal(side > 0 ? "1 0" : "0 1", ball.BotPoint + " " + ball.PlayerPoint);
            Assert.InRange(ball.transform.position.x, -0.1f, 0.1f);
            Assert.InRange(ball.transform.position.y, -0.1f, 0.1f);
        }
    }

    [Fact]
    public void BotFollowsTheBallOffThePlayerWithinMaxYThenWaits()
    {
        BallCntrl ball = Match("VeryHard");
        ball.direction = new Vector2(1, 0.1f);
        Do("250");
        // The ball has come off the player, BotP is set, and the bot has not yet moved.
        Assert.True(ball.BotC.BotP);
        Assert.Equal(0, Y("Bot"));
        ball.direction = new Vector2(-1, 0.6f);
        float top = 0;
        // This steps one frame at a time while BotP holds, keeping the bot's highest y, which must
        // reach 3.7 and no more.
        for (int i = 0; i < 300 && ball.BotC.BotP; i++)
        {
            Do("1");
            top = System.Math.Max(top, Y("Bot"));
        }
        Assert.Equal(3.7f, top, 3);
        float y = Y("Bot");
        Do("50");
        Assert.Equal(y, Y("Bot"));
    }

    [Fact]
    public void BallOnACoinAddsOneAndANewCoinStands()
    {
        BallCntrl ball = Match();
        GameObject first = Engine.objects.Single(o => o.CompareTag("Coin"));
        int coins = BallCntrl.coins;
        // The coin stands at (-4, 3) and the ball starts at the centre, so this direction aims
        // straight at it.
        ball.direction = new Vector2(-4, 3);
        for (int i = 0; i < 300 && BallCntrl.coins == coins; i++)
        {
            Do("1");
        }
        Do("1");
        Assert.Equal("Money :" + (coins + 1), ball.Coinstxt.text);
        Assert.NotSame(first, Engine.objects.Single(o => o.CompareTag("Coin")));
    }

    [Fact]
    public void MatchStartsAfterACountdownThatFadesTheScoresAndTheBallLeavesAShrinkingTrail()
    {
        Program.Start();
        Do("OnevsBot", "50");
        BallCntrl ball = Find<BallCntrl>();
        Assert.Equal("1vsBot", Application.loadedLevelName);
        // The ball is still at the centre 50 frames after OnevsBot, and it must pass x 1 within
        // 100 more.
        Assert.Equal(0, ball.transform.position.x);
        Do("100");
        Assert.True(ball.transform.position.x > 1);
        Assert.Contains(ball.Instructiontxt.text, Program.Screen());
        WayCntrl way = Find<WayCntrl>();
        float scale = way.transform.localScale.x;
        Do("10");
        // The trail shrinks within 10 frames, and within 40 more it is destroyed and leaves
        // Engine.objects.
        Assert.True(way.transform.localScale.x < scale);
        Do("40");
        Assert.DoesNotContain(way.gameObject, Engine.objects);
        Assert.DoesNotContain(ball.Instructiontxt.text, Program.Screen());
        Do("25");
        // 25 frames later the score text is partly faded in, and 30 frames after that it is fully
        // opaque.
        Assert.InRange(ball.BPtxt.color.a, 0.01f, 0.99f);
        Do("30");
        Assert.Equal(1, ball.BPtxt.color.a);
    }

    [Fact]
    public void FivePointsEndTheMatchAndParkTheBall()
    {
        foreach (bool botWins in new[] { true, false })
        {
            BallCntrl ball = Match();
            ball.BotPoint = botWins ? 5 : 0;
            ball.PlayerPoint = botWins ? 0 : 5;
            Do("5");
            Assert.Equal(botWins, ball.LosePanel.activeSelf);
            Assert.Equal(!botWins, ball.WonPanel.activeSelf);
            Assert.True(ball.EndPanel.activeSelf);
            // Green is 97/255 after a loss and 1 after a win, and the ball is parked at y 10,
            // beyond the top wall.
            Assert.Equal(botWins ? 97 / 255f : 1, ball.EndPanel.GetComponent<Image>().color.g);
            Assert.Equal(10, ball.transform.position.y);
        }
    }

    [Fact]
    public void PauseHoldsTheBallUntilContinue()
    {
        BallCntrl ball = Match();
        Do("100", "Pause");
        float x = ball.transform.position.x;
        // Pause has its own frame, after which the ball's x holds for 20 frames. Continue's frame
        // already moves it.
        Do("20");
        Assert.True(ball.PauseMenu.activeSelf);
        Assert.Equal(x, ball.transform.position.x);
        Do("Continue");
        Assert.False(ball.PauseMenu.activeSelf);
        Assert.NotEqual(x, ball.transform.position.x);
    }

    [Fact]
    public void AgainStartsAnewAndExitsGoBackToTheMenuWhichShowsTheCoins()
    {
        Match().BotPoint = 5;
        Do("5", "Again", "1");
        BallCntrl ball = Find<BallCntrl>();
        Assert.Equal("1vsBot", Application.loadedLevelName);
        Assert.Equal("0 0", ball.BPtxt.text + " " + ball.PPtxt.text);
        Do("Pause", "ExitPause");
        Assert.Equal("Menu", Application.loadedLevelName);
        BallCntrl.coins = 3;
        // The static count is set to 3, then two matches are left through exitWinner before the
        // menu's text is read.
        Do("OnevsBot", "exitWinner", "1", "OnevsBot", "exitWinner", "1");
        Assert.Equal("3", Find<MenuCntrl>().Allcoinstxt.text);
    }
}
