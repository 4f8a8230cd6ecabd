/*
 * Checks that Left in the menu loads the credits and Right there brings back the menu, in the
 * frame each is pressed.
 */
using Xunit;

public class MenuTests
{
    [Fact]
    public void LeftInTheMenuOpensTheCredits()
    {
        Player player = new Player("\nLeft\n");

        Assert.Equal(new[] { "0.00 scene startGame loaded", "0.00 menu plays menu music", "0.10 scene creditScene loaded" }, player.Seen());
    }

    [Fact]
    public void RightInTheCreditsGoesBackToTheMenu()
    {
        Player player = new Player("Left\nRight\n");

        Assert.Equal(new[] { "0.05 scene creditScene loaded", "0.10 scene startGame loaded", "0.10 menu plays menu music" }, player.Seen().GetRange(2, 3));
    }
}
