/*
 * Drives gameScene through Player and checks the printed lines: prompts spawning, grades with
 * their sounds, the multiplier text, waves and the ending. Each frame is 0.05 s, so a stamp of
 * 3.70 is frame 74. Prompts start at the spawner at x = 2 and, as the expected timings show, cover
 * two units a second toward the wall at the origin.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Vector3.ToString prints two decimals, so every prompt appearing at the spawner (2, 0, 0)
    /// ends with this.
    /// </summary>
    private const string Spawner = " appears at (2.00, 0.00, 0.00)";

    /// <summary>
    /// "Up" in the menu, then the first frame of gameScene, at 2.10, which waits on the panel.
    /// </summary>
    private static Player Game()
    {
        Player game = new Player("Up\n" + new string('\n', 41));
        game.Seen();
        return game;
    }

    /// <summary>
    /// The first wave started, soquinho hit awesome (multiplier 0.5, score 25) and cima spawned.
    /// </summary>
    private static Player AfterAnAwesome()
    {
        Player game = Game();
        game.Press("Down");
        // Down at 2.15 spawned soquinho; Trigger 16 frames later finds it 0.4 from the wall.
        game.Press("Trigger", 16);
        game.WaitFor("cima(Clone)" + Spawner);
        return game;
    }

    private static List<string> Untimed(List<string> lines)
    {
        // Drops the stamp that Print puts before the first space.
        return lines.Select(l => l.Substring(l.IndexOf(' ') + 1)).ToList();
    }

    [Fact]
    public void UpInTheMenuLoadsTheGameTwoSecondsLater()
    {
        // 41 frames end at 2.05; the second Up at 0.10 adds no second selection sound.
        Player player = new Player("Up\nUp\n" + new string('\n', 39));

        Assert.Equal(new[]
        {
            "0.00 scene startGame loaded", "0.00 menu plays menu music",
            "0.05 menu stops", "0.05 selected volume 0.5", "0.05 selected plays selection sound",
            "2.05 scene gameScene loaded", "2.05 musica_fundo plays background music"
        }, player.Seen());
    }

    [Fact]
    public void DownHidesThePanelAndStartsTheWaveWithoutTakingAMove()
    {
        Player game = new Player("Up\n" + new string('\n', 41));
        Assert.Equal(new[] { "2.10 txtCombo shows \"Wave: 1\"", "2.10 confirmPanel shown" }, game.Seen().TakeLast(2));

        Assert.Empty(game.Press("", 20));
        Assert.Equal(new[] { "3.15 confirmPanel hidden", "3.15 musica_fundo volume 1", "3.15 soquinho(Clone)" + Spawner }, game.Press("Down"));
    }

    [Fact]
    public void EachNoteSpawnsItsPromptAfterItsTempo()
    {
        Player game = Game();
        game.Press("Down");

        List<string> prompts = game.WaitFor("baixo(Clone)" + Spawner).Where(l => l.EndsWith(Spawner)).ToList();

        Assert.Equal(new[] { "3.70 cima(Clone)" + Spawner, "4.70 baixo(Clone)" + Spawner }, prompts);
    }

    [Fact]
    public void TemposReadTheSameWhereTheDecimalSeparatorIsAComma()
    {
        CultureInfo culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        culture.NumberFormat.NumberDecimalSeparator = ",";
        culture.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo previous = CultureInfo.CurrentCulture;
        // With a comma as the decimal separator, cima must still appear at 3.70, as in the test
        // above; the finally restores the culture for the tests after it.
        CultureInfo.CurrentCulture = culture;
        try
        {
            Player game = Game();
            game.Press("Down");

            Assert.Equal("3.70 cima(Clone)" + Spawner, game.WaitFor("cima(Clone)" + Spawner).Last());
        }
        finally
        {
            CultureInfo.CurrentCulture = previous;
        }
    }

    [Fact]
    public void TheDistanceToTheWallGradesAPressAndAwesomeRaisesTheMultiplier()
    {
        Player game = Game();
        game.Press("Down");

        Assert.Equal(new[]
        {
            "audioplayer plays soquinho sound", "feedback trigger awesomeTrigger", "txtMultiplier shows \"25\"",
            "mao_idle hidden", "mao_soquinho shown", "maos trigger maosoquinhoTrigger", "soquinho(Clone) destroyed"
        }, Untimed(game.Press("Trigger", 16)));
        // Up comes ten frames after cima appeared, 1.0 from the wall, and adds 12.5.
        Assert.Equal(new[] { "3.70 cima(Clone)" + Spawner, "3.85 mao_idle shown", "3.85 mao_soquinho hidden" }, game.WaitFor("cima(Clone)" + Spawner).Concat(game.Press("", 3)));
        Assert.Equal(new[]
        {
            "audioplayer volume 0.5", "audioplayer plays cima sound", "feedback trigger goodTrigger", "txtMultiplier shows \"37.5\"",
            "mao_cima shown", "mao_idle hidden", "maos trigger maoscimaTrigger", "cima(Clone) destroyed"
        }, Untimed(game.Press("Up", 7)));
        game.WaitFor("baixo(Clone)" + Spawner);
        // Down two frames after baixo appears, 1.8 from the wall, adds 5.
        Assert.Equal(new[]
        {
            "feedback trigger mehTrigger", "txtMultiplier shows \"42.5\"",
            "mao_baixo shown", "mao_cima hidden", "maos trigger maosbaixoTrigger", "baixo(Clone) destroyed"
        }, Untimed(game.Press("Down", 2)));
    }

    [Fact]
    public void AWrongButtonIsAMissThatResetsTheMultiplier()
    {
        Player game = AfterAnAwesome();

        Assert.Equal(new[]
        {
            "audioplayer volume 0.5", "audioplayer plays miss sound", "feedback trigger badTrigger",
            "txtMultiplier shows \"25\"", "cima(Clone) destroyed"
        }, Untimed(game.Press("Left", 10)).TakeLast(5));
        game.WaitFor("baixo(Clone)" + Spawner);
        // After the miss the text stays at 25, and the next awesome adds 25, as the first did.
        Assert.Contains("txtMultiplier shows \"50\"", Untimed(game.Press("Down", 16)));
    }

    [Fact]
    public void AWrongButtonWithNoPromptOnScreenKeepsTheExpectedMove()
    {
        Player game = Game();
        game.Press("Down");
        game.Press("Trigger", 16);

        // Left at 3.00, before cima appears at 3.70, is still a miss, yet the Up after it still
        // counts for cima.
        Assert.Contains("audioplayer plays miss sound", Untimed(game.Press("Left")));
        game.WaitFor("cima(Clone)" + Spawner);
        Assert.Contains("audioplayer plays cima sound", Untimed(game.Press("Up", 16)));
    }

    [Fact]
    public void APromptThatReachesTheWallIsAMiss()
    {
        Player game = AfterAnAwesome();

        // After 18 frames of motion cima is 0.2 from the wall, inside the 0.25 the two radii give,
        // so the trigger counts a miss.
        Assert.Equal(new[]
        {
            "4.60 audioplayer volume 0.5", "4.60 audioplayer plays miss sound", "4.60 feedback trigger badTrigger",
            "4.60 txtMultiplier shows \"25\"", "4.60 cima(Clone) destroyed"
        }, game.WaitFor("cima(Clone) destroyed").TakeLast(5));
        game.WaitFor("baixo(Clone)" + Spawner);
        Assert.Contains("txtMultiplier shows \"50\"", Untimed(game.Press("Down", 16)));
    }

    [Fact]
    public void ASecondAfterTheWaveThePanelWaitsForDownToStartTheNext()
    {
        Player game = Game();
        game.Press("Down");

        // baixo goes unpressed to the wall; a second later the panel returns and the music drops
        // back to 0.05.
        Assert.Equal(new[]
        {
            "5.60 baixo(Clone) destroyed",
            "6.60 confirmPanel shown", "6.60 musica_fundo volume 0.05", "6.60 audioplayer plays wave over music"
        }, game.WaitFor("audioplayer plays wave over music").TakeLast(4));
        Assert.Equal(new[] { "confirmPanel hidden", "musica_fundo volume 1", "txtCombo shows \"Wave: 2\"" }, Untimed(game.Press("Down", 5)));
        game.WaitFor("tras(Clone)" + Spawner);
    }

    [Fact]
    public void AfterTheLastWaveMovesAreNotTakenAndTheEndingPlays()
    {
        Player game = Game();
        game.Press("Down");
        game.WaitFor("audioplayer plays wave over music");
        game.Press("Down");

        Assert.Equal("9.00 frente(Clone) destroyed", game.WaitFor("frente(Clone) destroyed").Last());
        Assert.Empty(game.Press("Trigger"));
        // Trigger after frente prints nothing; two seconds later the music goes to 0 and the
        // ending plays.
        Assert.Equal(new[] { "11.00 musica_fundo volume 0", "11.00 audioplayer plays ending sound" }, game.WaitFor("ending sound"));
    }
}
