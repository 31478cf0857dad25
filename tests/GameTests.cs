/*
 * Drives Program.Play with scripted commands and checks what it prints after each one. Play seeds
 * Random and hands Program a Player that serves one command per ReadLine and owns the screen
 * writer. Each ReadLine first stores what was printed since the read before it, so entry 0 holds
 * the start-up output and entry k the output after the k-th command. Dead brings the game into the
 * dead scene with the first fact answered, and Ending answers the rest, so most tests append to
 * them and then read entries from the end with ^ indices.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the scripts keep static state, so the tests run one at a time.
public class GameTests
{
    // From the menu through the intro to the first fact answered, index 2.
    const string Dead = "click begin\nwait 3.1\nmouse 0 0\nmouse 0 0\nmouse 0 0\nmouse 0 0\nwait 6.1\nwait 0.3\n";
    // Seed 2 makes the facts at index 2 and 12 true: every answer right up to "...".
    static readonly string Ending = Dead + string.Concat("yes yes no yes yes no yes yes yes no yes".Split(' ').Select(a => $"click {a}\nwait 0.3\n")) + "wait 2";

    // Types the commands one a line; returns what the game printed after each (0: at the start).
    static List<string> Play(int seed, string commands)
    {
        // Random.Range then gives the same numbers for a seed, so the game's random choices repeat
        // from run to run.
        Random.InitState(seed);
        var player = new Player(commands.Split('\n'));
        Program.Play(player, player.screen);
        return player.printed;
    }

    class Player(string[] commands) : TextReader
    {
        public readonly StringWriter screen = new();
        public readonly List<string> printed = new();

        public override string ReadLine()
        {
            printed.Add(screen.ToString());
            screen.GetStringBuilder().Clear();
            // Splitting on newlines leaves an empty last command when the text ends in one, and
            // that empty command still runs a frame. For example, "click begin" gives two entries:
            // the start-up output and the output after the click. The third read returns null and
            // ends the game.
            return printed.Count <= commands.Length ? commands[printed.Count - 1] : null;
        }
    }

    [Fact]
    public void BeginLoadsTheIntro() => Assert.Contains("scene: intro", Play(0, "click begin")[1]);

    [Fact]
    public void ExitQuits()
    {
        // The game reads no command after it quits.
        Assert.Single(Play(0, "click exit\nclick begin"));
    }

    [Fact]
    public void IntroTellsTheDialogueThenLoadsDead()
    {
        // The waits are split around the moment the dialogue begins: nothing prints after 2.9 s,
        // and the first sentence prints after 0.2 s more.
        var o = Play(0, "click begin\nwait 2.9\nwait 0.2\nmouse 0 0\nmouse 0 0\nmouse 0 0\nmouse 0 0\nwait 4.9\nwait 0.2\nwait 1");
        Assert.Equal("", o[2]);
        Assert.Equal("line text: -Good evening, dear.\nnext plays: 1\n", o[3]);
        Assert.Contains("character animacion: False", o[5]);
        Assert.Equal("panels: hidden\nline: hidden\nline text: ...\ncharacter animacion: True\nnext plays: 5\n", o[7]);
        Assert.Equal("", o[8]);
        Assert.Equal("screen pantallaNegra: False\n", o[9]);
        Assert.StartsWith("scene: dead", o[10]);
    }

    [Fact]
    public void RightAnswerShowsTheNextFact()
    {
        // The 0.1 and 0.2 waits bracket the moment the next fact appears.
        var o = Play(0, Dead + "click yes\nwait 0.1\nwait 0.2");
        Assert.Equal("", o[^2]);
        Assert.Equal("fact text: You came home late last night.\nnext plays: 3\n", o[^1]);
        Assert.Contains("fact text: You came home late last night.", Play(1, Dead + "click no\nwait 0.3")[^1]);
    }

    [Fact]
    public void LieStartsTheCountdownAndHearts()
    {
        var o = Play(0, Dead + "click no\nwait 0.5\nwait 6");
        Assert.Equal("fact: hidden\npanel: hidden\nyes: hidden\nno: hidden\ncountdown text: 11\ncountdown contadorOpen: True\nfilter filtro: True\nliar: shown\nnext plays: 2\ngirl plays: 1\n", o[^3]);
        Assert.Contains("liar: hidden", o[^2]);
        Assert.Contains("hearts: 1\n", o[^2]);
        Assert.Contains("hearts: 13", o[^1]);
    }

    [Fact]
    public void ClickDestroysTheHeartUnderIt()
    {
        // An offset of 0.6 on x is past Raycast's half-unit reach from a heart straight ahead, so
        // nothing changes. The offset 0.4 0.4 is within reach on both axes.
        var o = Play(0, Dead + "click no\nwait 1.1\nmouse 0.6 0\nmouse 0.4 0.4");
        Assert.DoesNotContain("hearts", o[^2]);
        Assert.Contains("hearts: 1", o[^1]);
    }

    [Fact]
    public void CountdownEndsWithTheQuestionBackOrDeath()
    {
        // Thirteen clicks at the centre during the countdown, which the test expects to leave no
        // hearts.
        var o = Play(0, Dead + "click no\nwait 6.6" + string.Concat(Enumerable.Repeat("\nmouse 0 0", 13)) + "\nwait 4");
        Assert.Contains("hearts: 0", o[^2]);
        Assert.Equal("fact: shown\npanel: shown\nyes: shown\nno: shown\ncountdown text: 0\ncountdown contadorOpen: False\nfilter filtro: False\n", o[^1]);
        o = Play(0, Dead + "click no\nwait 10.6\nwait 2\nwait 3");
        Assert.Matches("character redcuerpo: [1-5]\n", o[^3]);
        Assert.Contains("blood emitting: True", o[^2]);
        Assert.Contains("bloodsound plays: 1", o[^2]);
        Assert.StartsWith("scene: dead", o[^1]);
    }

    [Fact]
    public void HiddenButtonsCannotBeClicked()
    {
        // After the lie the yes button is hidden, and kill sits under the hidden end canvas, so
        // neither click finds an object.
        var o = Play(0, Dead + "click no\nclick yes\nclick kill");
        Assert.DoesNotContain("plays", o[^2]);
        Assert.DoesNotContain("character", o[^1]);
    }

    [Fact]
    public void LastFactOffersKillOrForgive()
    {
        // With seed 2, Ending answers every fact right, so the last fact opens the end canvas.
        var o = Play(2, Ending);
        Assert.StartsWith("canvas: hidden\nfact: hidden\nfact text: ...\npanel: hidden\nyes: hidden\nno: hidden\n", o[^2]);
        Assert.Equal("end: shown\nkill: shown\nforgive: shown\n", o[^1]);
    }

    [Fact]
    public void KillAndForgiveEndAtTheMenu()
    {
        var o = Play(2, Ending + "\nclick kill\nwait 2\nwait 9");
        Assert.Contains("character redcuerpo: 1", o[^3]);
        Assert.Contains("blood emitting: True", o[^2]);
        Assert.StartsWith("scene: menu", o[^1]);
        o = Play(2, Ending + "\nclick forgive\nwait 11");
        Assert.Contains("character redcuerpo: 6", o[^2]);
        Assert.Contains("music plays: 1", o[^2]);
        Assert.StartsWith("scene: menu", o[^1]);
    }

    [Fact]
    public void LookTurnsCameraAndBodyWithinTheClamps()
    {
        // The test expects each look to turn by axis × sensitivity 100 × 0.02, so 5 gives 10
        // degrees. A pitch of -10 prints as 350 because Transform wraps angles into the range 0 to
        // 360.
        var o = Play(0, Dead + "look 0 5\nlook 5 0\nlook 0 -30\nlook 20 -30");
        Assert.Equal("camera rotation: 350 0\n", o[^4]);
        Assert.Equal("body rotation: 0 10\n", o[^3]);
        Assert.Equal("camera rotation: 40 0\n", o[^2]);
        Assert.Equal("camera rotation: 40 140\n", o[^1]);
    }
}
