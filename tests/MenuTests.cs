/*
 * Drives the menu, intro and end-menu scenes through Game.Play with click, send, wait and look
 * commands, and checks the scene loads and sound plays that get printed. The last test calls
 * AudioManager directly inside Game.Output, after an empty run has set the engine up.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PlayLoadsTheIntroAfterTheTransition()
    {
        // The load of scene 1 must come after 0.9 s and by 1.1 s, and the click sound plays at
        // once.
        string early = Game.Play("click PlayButton", "wait 0.9");
        Assert.Contains("play MenuClick", early);
        Assert.DoesNotContain("scene 1", early);
        Assert.Contains("scene 1", Game.Play("click PlayButton", "wait 1.1"));
    }

    [Fact]
    public void CreditsSwapTheCanvasesAndBackSwapsThemAgain()
    {
        Game.Play("click CreditsButton", "wait 1.1");
        Assert.Null(GameObject.Find("PlayButton"));
        Assert.NotNull(GameObject.Find("CreditsBackButton"));

        // This run opens the credits again and then goes back, so the menu canvas returns and the
        // credits one goes away.
        Game.Play("click CreditsButton", "wait 1.1", "click CreditsBackButton", "wait 1.1");
        Assert.NotNull(GameObject.Find("PlayButton"));
        Assert.Null(GameObject.Find("CreditsBackButton"));
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Assert.DoesNotContain("MainMenu (", Game.Play("click QuitButton", "look"));
    }

    [Fact]
    public void HoverPlaysOncePerEntryAndClickPlays()
    {
        // Over, Over, Exit, Over gives two hover sounds: a second Over with no Exit between them
        // plays nothing.
        string output = Game.Play("send PlayButton OnMouseOver", "send PlayButton OnMouseOver", "send PlayButton OnMouseExit", "send PlayButton OnMouseOver", "click CreditsButton");
        Assert.Equal(2, Game.Count(output, "play MenuHover"));
        Assert.Equal(1, Game.Count(output, "play MenuClick"));
    }

    [Fact]
    public void EachSceneStartsItsMusic()
    {
        string output = Game.Play(Game.ToLevel);
        Assert.Contains("play MenuMusic", output);
        Assert.Contains("play IntroAnimationMusic", output);
        Assert.Contains("play LevelMusic", output);
    }

    [Fact]
    public void IntroShowsItsLinesInTurnThenLoadsTheLevel()
    {
        // The second intro line appears between 10.9 and 11.2 s after the click. Scene 2 loads
        // between 31.9 s (10.9 + 0.3 + 20.7) and 32.2 s.
        string[] parts = Game.Play("click PlayButton", "wait 10.9", "look", "wait 0.3", "look", "wait 20.7", "look", "wait 0.3").Split("Transition (");
        Assert.Contains("text IntroText: The dark has taken the valley.", parts[0]);
        Assert.DoesNotContain("Keep your torch burning", parts[0]);
        Assert.Contains("text IntroText: Keep your torch burning and find the way out.", parts[1]);
        Assert.DoesNotContain("scene 2", parts[2]);
        Assert.Contains("scene 2", parts[3]);
    }

    [Fact]
    public void EndMenuPlaysAgainOrGoesBackToTheMenu()
    {
        // Waiting 7 s outside the fire is more than the 5 s a full light lasts at 0.2 per second,
        // so the end menu is reached before the button is clicked.
        string lose = "leave Campfire\nwait 7";
        Assert.Contains("scene 4", Game.Play(Game.ToLevel, lose, "click PlayAgainButton", "wait 1.1"));
        // Two scene 0 loads are expected in this run, one of them coming from BackToMenuButton.
        Assert.Equal(2, Game.Count(Game.Play(Game.ToLevel, lose, "click BackToMenuButton", "wait 1.1"), "scene 0"));
    }

    [Fact]
    public void AudioManagerWarnsOnUnknownNamesPicksOneOfTheGivenLogsStoppingNullAndOutlivesADuplicate()
    {
        Game.Play();
        Sound missing = null;
        string output = Game.Output(() =>
        {
            missing = AudioManager.instance.Play("NoSuchSound");
            AudioManager.instance.StopSound(null);
            for (int i = 0; i < 30; i++)
            {
                AudioManager.instance.PlayRandomFrom("MenuHover", "MenuClick");
                AudioManager.instance.PlayRandomFrom("Footsteps1", "Footsteps2", "GemHum");
            }
        });

        Assert.Null(missing);
        Assert.Contains("warning: Sound: NoSuchSound not found!", output);
        Assert.Contains("error: Null sound asked to be stopped", output);
        Assert.Equal(30, Game.Count(output, "play MenuHover") + Game.Count(output, "play MenuClick"));
        Assert.Equal(30, Game.Count(output, "play Footsteps1") + Game.Count(output, "play Footsteps2") + Game.Count(output, "play GemHum"));
        // If the pick is uniform, a name goes undrawn in 30 tries with a chance of about
        // 2·(1/2)^30 for two names and 3·(2/3)^30 ≈ 1.6e-5 for three.
        Assert.All(new[] { "MenuHover", "MenuClick", "Footsteps1", "Footsteps2", "GemHum" }, name => Assert.Contains("play " + name, output));

        Sound click = null;
        Game.Output(() =>
        {
            // A second AudioManager is added and a frame is run. After that, Play through
            // AudioManager.instance must still return a sound that has a source.
            new GameObject("AudioManager").AddComponent<AudioManager>();
            Engine.Frame();
            click = AudioManager.instance.Play("MenuClick");
        });
        Assert.True(click.source != null);
    }
}
