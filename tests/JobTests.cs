/*
 * Plays the example's host one typed command line at a time through Frame and checks the text each
 * frame returns. Each test builds a fresh Host, which starts on the menu, and sends "play" first
 * to reach the castle. Play returns only the last frame's output, so earlier lines are setup.
 * Tutorial gets through the boss's opening talk for the default chating talk.
 */
using System.Linq;
using Xunit;

// The host and the stand-in engine keep static state (input, the scene asked for).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job played through the example's own host, with the commands a player types.
public class JobTests
{
    /// <summary>
    /// Touch the boss, open the talk with E, read two lines, tell the frog joke and read two more.
    /// The chat window is closed afterwards, so the next "e" starts the main round.
    /// </summary>
    static readonly string[] Tutorial = { "boss", "e", "space", "space", "option 1", "space", "space" };

    // Plays the lines, one frame each, and returns what the last frame printed.
    static string Play(Host host, params string[] lines)
    {
        // Stays null when no lines are given.
        string shown = null;
        foreach (string line in lines)
            shown = host.Frame(line);
        return shown;
    }

    static string Play(Host host, string[] first, params string[] then) => Play(host, first.Concat(then).ToArray());

    [Fact]
    public void WalkMovesAtMoveSpeedNormalisedWithRunWhileMoving()
    {
        var host = new Host();
        // "walk 1 -1" normalises to about (0.707, -0.707), and MoveSpeed 5 scales that to (3.54,
        // -3.54).
        Assert.Contains("player velocity (3.54, -3.54), Run on", Play(host, "play", "walk 1 -1"));
        // A zero axis vector normalises to zero, so the player stops and Run turns off.
        Assert.Contains("player velocity (0.00, 0.00), Run off", host.Frame("walk 0 0"));
    }

    [Fact]
    public void ReadAndSaveAJoke()
    {
        var host = new Host();
        string shown = Play(host, "play", "joke 1");
        Assert.Contains("[joke prompt]", shown);
        Assert.DoesNotContain("[description]", shown);
        shown = host.Frame("e");
        Assert.Contains("photo: blank sprite", shown);
        Assert.Contains("description text: A jar full of buzzing flies.", shown);
        Assert.Contains("[save]", shown);
        // Saving hides the save button. A second click finds no shown button, so that frame's
        // output begins with the "nothing to click" line.
        Assert.DoesNotContain("[save]", host.Frame("save"));
        Assert.StartsWith("nothing to click: save", host.Frame("save"));
        // A joke that is already saved shows no save button when it is read again.
        Assert.DoesNotContain("[save]", Play(host, "away", "joke 1", "e"));
        shown = host.Frame("away");
        Assert.DoesNotContain("[joke prompt]", shown);
        Assert.DoesNotContain("[description]", shown);
        Assert.StartsWith("nothing to click: save", host.Frame("save"));
    }

    [Fact]
    public void BossTutorialWalksStepsZeroToFive()
    {
        var host = new Host();
        Assert.Contains("[E prompt]", Play(host, "play", "boss"));
        Assert.Contains("boss line: You have to search for jokes around the castle.", host.Frame("e"));
        Assert.Contains("boss line: You need to make me laugh twice", host.Frame("space"));
        string shown = host.Frame("space");
        Assert.Contains("option 1: Say a joke about Frogs", shown);
        Assert.Contains("option 2: ???", shown);
        Assert.Contains("player line: Why did the frog take the bus to work?", host.Frame("option 1"));
        Assert.Contains("boss line: You dare to insult me", host.Frame("space"));
        Assert.DoesNotContain("[chat window]", host.Frame("space"));
    }

    [Fact]
    public void MainRoundShowsSavedJokesInOrderAGoodOneScoresTheDogBedLoses()
    {
        var host = new Host();
        Play(host, "play", "joke 2", "e", "save", "joke 1", "e", "save", "joke 3", "e", "save");
        string shown = Play(host, Tutorial, "e");
        // Saved jokes follow option 1 in the order they were saved: GreatSword, jar of Flies, The
        // Dog Bed.
        Assert.Contains("option 2: Say a joke about the GreatSword\n  option 3: Say a joke about  jar of Flies\n  option 4: Say a joke about The Dog Bed", shown);
        shown = host.Frame("option 2");
        Assert.Contains("player line: Why did the sword go to school?", shown);
        // The first score colours bar 1 with PointColor, while bar 2 stays white.
        Assert.Contains("bar 1: rgb(1, 0.8, 0)\n  bar 2: rgb(1, 1, 1)", shown);
        Assert.Contains("boss line: HAHAHAHA", host.Frame("space"));
        // An empty line is an idle frame: no key, no axis and no click.
        Assert.Contains("option 4: Say a joke about The Dog Bed", Play(host, "space", ""));
        Assert.Contains("[lose panel]", host.Frame("option 4"));
        // After losing, walking leaves the velocity at zero while Run stays on.
        Assert.Contains("player velocity (0.00, 0.00), Run on", host.Frame("walk 1 0"));
    }

    [Fact]
    public void SecondGoodJokeWinsAndStopsThePlayer()
    {
        var host = new Host();
        Play(host, "play", "joke 1", "e", "save", "joke 2", "e", "save");
        // Saving joke 1 and then joke 2 makes option 2 the jar of Flies and option 3 the
        // GreatSword. The first of them has already scored by the time option 3 is clicked.
        Play(host, Tutorial, "e", "option 2", "space", "space", "");
        string shown = host.Frame("option 3");
        Assert.Contains("bar 2: rgb(1, 0.8, 0)", shown);
        Assert.Contains("[win panel]", shown);
        Assert.Contains("player velocity (0.00, 0.00), Run on", host.Frame("walk 0 1"));
    }

    [Fact]
    public void AToldJokeCannotScoreAgain()
    {
        var host = new Host();
        Play(host, "play", "joke 1", "e", "save");
        Play(host, Tutorial, "e", "option 2", "space", "space", "");
        // Only one joke is saved, so option 2 is the joke already told. Clicking it again keeps
        // the options open and scores nothing.
        string shown = host.Frame("option 2");
        Assert.Contains("[options]", shown);
        Assert.Contains("bar 2: rgb(1, 1, 1)", shown);
    }

    [Fact]
    public void MenusPlayReplayAndReturn()
    {
        var host = new Host();
        Assert.Contains("[play]", host.Screen());
        Assert.StartsWith("-- castle", host.Frame("play"));
        // Joke 3, The Dog Bed, is the only one saved, so it becomes option 2 and loses.
        Play(host, "joke 3", "e", "save");
        Assert.Contains("[lose panel]", Play(host, Tutorial, "e", "option 2"));
        string shown = host.Frame("replay");
        Assert.StartsWith("-- castle", shown);
        Assert.DoesNotContain("[lose panel]", shown);
        // Replay builds the castle anew, so the saved joke is gone and its save button shows
        // again.
        Assert.Contains("[save]", Play(host, "joke 3", "e"));
        Play(host, "save");
        Play(host, Tutorial, "e", "option 2");
        Assert.StartsWith("-- menu", host.Frame("return"));
    }

    [Fact]
    public void ChatTalkShowsItsLinesOptionsPointsEndAndTopics()
    {
        var host = new Host("Chat");
        Play(host, "play", "joke 1", "e", "save", "joke 2", "e", "save");
        string shown = Play(host, "boss", "space");
        // Pressing space at the boss before E opens nothing and writes none of the "error in"
        // lines that SendMessage prints.
        Assert.DoesNotContain("error", shown);
        Assert.DoesNotContain("[chat window]", shown);
        Assert.Contains("boss line: So you came to make me laugh.", host.Frame("e"));
        Assert.DoesNotContain("error", Play(host, "away", "space"));
        Assert.Contains("boss line: Now chose", Play(host, "boss", "space"));
        shown = host.Frame("space");
        Assert.Contains("option 2: Say a joke about the GreatSword", shown);
        // Here the GreatSword is option 2 and the jar of Flies option 4. Option 4 scores, and its
        // click also hides the options.
        Assert.Contains("option 4: Say a joke about  jar of Flies", shown);
        shown = host.Frame("option 4");
        Assert.Contains("bar 1: rgb(1, 0.8, 0)", shown);
        Assert.DoesNotContain("[options]", shown);
        Assert.Contains("[win panel]", Play(host, "space", "", "option 2"));
        Assert.DoesNotContain("[chat window]", host.Frame("space"));
        // After the win the window closes, and E then shows another topic list with Dogs as option
        // 2.
        Assert.Contains("option 2: Say a joke about Dogs", host.Frame("e"));
        Assert.DoesNotContain("error", Play(host, "option 1", "space", "e", "space", "e", "space"));
    }

    [Fact]
    public void TalkingOpensItsOptionsOnTheSecondEAndLeavingHidesThem()
    {
        var host = new Host("Talking");
        // In Talking the window is shown from the start, so touching the boss already prints its
        // line.
        Assert.Contains("boss line: Enter E", Play(host, "play", "boss"));
        Assert.Contains("boss line: Who dares to enter my hall?", host.Frame("e"));
        Assert.Contains("[options]", host.Frame("e"));
        Assert.Contains("[options]", host.Frame("e"));
        // Leaving the boss hides the options; after coming back, a single E opens them again.
        Assert.DoesNotContain("[options]", host.Frame("away"));
        Assert.Contains("[options]", Play(host, "boss", "e"));
    }
}
