/*
 * Drives the level through Game.Play. Game.ToLevel clicks Play on the menu and waits 33 s, which
 * covers the intro load that MenuTests places between 31.9 and 32.2 s. Each test then adds its own
 * commands and checks the printed output, or objects found by name after the run. Tests that split
 * the output at "Transition (" treat the pieces as the stretches between look commands, so piece 0
 * holds everything before the first look.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void PlayerMovesAtMoveSpeedFacesItsWayAndStepsEverySecond()
    {
        string output = Game.Play(Game.ToLevel, "axis Horizontal -1", "wait 2.5");

        GameObject player = GameObject.Find("Player");
        Assert.InRange(player.GetComponent<Rigidbody2D>().position.x, -12.5f, -12.3f);
        Assert.Equal(-1, player.transform.localScale.x);
        Assert.True(player.GetComponent<Animator>().GetBool("moving"));
        // Three Footsteps plays in 2.5 s fit one step per second, counted from the start of the
        // move: at 0, 1 and 2 s.
        Assert.Equal(3, Game.Count(output, "play Footsteps"));
    }

    [Fact]
    public void TorchLightDecaysOutsideLightHoldsInsideAndTurnsTheBarRed()
    {
        string output = Game.Play(Game.ToLevel, "leave Campfire", "wait 2.5", "look", "wait 1", "enter Campfire", "wait 1");

        // A slider of 0.5 after 2.5 s outside and 0.3 after 3.5 s fit a fall of 0.2 per second
        // from a full bar of 1. The value is still 0.3 after a further second inside, so it holds
        // there.
        Assert.Contains("Slider 0.5", output);
        Assert.Contains("Image RGBA(1, 0.8, 0.4, 1)", output);
        Assert.Equal(0.3f, GameObject.Find("LightBarUI").GetComponent<Slider>().value, 0.02f);
        Assert.Equal(GameManager.Instance.RedUIColor, GameObject.Find("Fill").GetComponent<Image>().color);
        Light2D light = GameObject.Find("PlayerLight").GetComponent<Light2D>();
        Assert.Equal(0.9f, light.intensity, 0.06f);
        Assert.Equal(4, light.pointLightInnerRadius);
        Assert.Equal(6, light.pointLightOuterRadius);
    }

    [Fact]
    public void LightOutAwayFromEveryZoneStopsTheSoundsAndLoadsTheEndMenu()
    {
        string output = Game.Play(Game.ToLevel, "leave Campfire", "wait 5.5", "axis Horizontal 1", "wait 1");

        // IndexOf gives -1 if the message never appears, and Substring then throws, so a missing
        // lights-out fails the test here. At 0.2 per second the light runs out 5 s after leaving
        // the fire.
        string afterLightsOut = output.Substring(output.IndexOf("Light's out!"));
        // Nothing may start playing after the light goes out, not even footsteps from the move
        // that follows.
        Assert.DoesNotContain("play ", afterLightsOut);
        Assert.Contains("scene 3", afterLightsOut);
    }

    [Fact]
    public void TabTogglesTheTopDownCamera()
    {
        string output = Game.Play(Game.ToLevel, "press Tab", "wait 0.1", "look", "press Tab", "wait 0.1");

        Assert.Contains("Animator TopDown=True, GameManager", output);
        Assert.False(GameManager.Instance.GetComponent<Animator>().GetBool("TopDown"));
    }

    [Fact]
    public void PromptShowsInRangeAndTheKeyActsOnlyThere()
    {
        string output = Game.Play(Game.ToLevel, "press E", "wait 0.1", "enter Coin1", "look", "leave Coin1", "press E", "wait 0.1", "look", "enter Coin1", "press E", "wait 0.1");

        // looks[0] holds the E pressed out of range, looks[1] holds the leave and the second
        // press, and looks[2] holds the press back in range.
        string[] looks = output.Split("Transition (");
        Assert.Contains("Text \"E\" size 1", looks[1]);
        Assert.DoesNotContain("Text \"E\"", looks[2]);
        Assert.DoesNotContain("Collectable collected", looks[0] + looks[1]);
        Assert.Equal(1, Game.Count(looks[2], "Collectable collected"));
    }

    [Fact]
    public void ETorchLightsItAndALitTorchRefillsThePlayersLight()
    {
        string output = Game.Play(Game.ToLevel, "enter Torch", "press E", "wait 0.1", "leave Torch", "leave Campfire", "wait 2", "enter LitTorch", "press E", "wait 1.1");

        Assert.NotNull(GameObject.Find("TorchFlame"));
        // One play comes from lighting Torch with E and one from the refill at LitTorch.
        Assert.Equal(2, Game.Count(output, "play TorchLight"));
        // After 2 s outside, the bar is at about 0.6; the refill must bring it back to exactly
        // full.
        Assert.Equal(1, GameObject.Find("LightBarUI").GetComponent<Slider>().value, 0.001f);
    }

    [Fact]
    public void TorchAreaLightsItsTorchesOnce()
    {
        string output = Game.Play(Game.ToLevel, "enter TorchArea", "leave TorchArea", "enter TorchArea", "wait 0.1");

        // Two plays, one for each area torch, even though the area is entered twice.
        Assert.Equal(2, Game.Count(output, "play TorchLight"));
        Assert.NotNull(GameObject.Find("AreaTorch1Flame"));
        Assert.NotNull(GameObject.Find("AreaTorch2Flame"));
    }

    [Fact]
    public void CoinsScoreOnceEachAndTheScoreCarriesIntoTheNextLevel()
    {
        string output = Game.Play(Game.ToLevel, "enter Coin1", "press E", "wait 0.1", "press E", "wait 0.1", "enter Coin2", "press E", "wait 0.1", "enter Gem", "press E", "wait 1.2");

        // Coin1 shows X1 once although E is pressed twice on it, and Coin2 makes the total two
        // pickups.
        Assert.Contains("text ScoreText: X1", output);
        Assert.Equal(2, Game.Count(output, "play CollectablePickup"));
        Assert.Contains("scene 4", output);
        // ScoreText is looked up after scene 4 has loaded, so X2 is the score carried into the new
        // level.
        Assert.Equal("X2", GameObject.Find("ScoreText").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void GemHumsOnceAndTheGemLeadsToTheNextLevel()
    {
        string output = Game.Play(Game.ToLevel, "enter GemArea", "leave GemArea", "enter GemArea", "enter Gem", "press E", "wait 1.1");

        // The hum plays once, although GemArea is entered twice.
        Assert.Equal(1, Game.Count(output, "play GemHum"));
        Assert.Contains("scene 4", output);
    }

    [Fact]
    public void ActivePortalShowsAndItsTriggerFreezesThePlayerAndReloadsTheLevel()
    {
        string output = Game.Play(Game.ToLevel, "axis Horizontal 1", "enter PortalTrigger", "wait 0.9", "look", "wait 0.2");

        Assert.Contains("PortalActive (", output);
        Assert.DoesNotContain("PortalCollider (", output);
        Assert.Contains("play EnterPortal", output);
        // Horizontal input is still held, yet the player is listed at the origin, so the portal
        // has frozen it.
        Assert.Contains("Player (0, 0, 0)", output);
        // One scene 2 load comes from the intro and one from the reload. The 0.9 + 0.2 s of
        // waiting passes the 1 s transition that MenuTests places between 0.9 and 1.1 s.
        Assert.Equal(2, Game.Count(output, "scene 2"));
    }

    [Fact]
    public void LabyrinthExitOnEReloadsTheLevel()
    {
        string output = Game.Play(Game.ToLevel, "enter LabyrinthExit", "press E", "wait 1.1");

        Assert.Contains("play EnterPortal", output);
        Assert.Equal(2, Game.Count(output, "scene 2"));
    }

    [Fact]
    public void ReminderShowsWhileThePlayerIsNear()
    {
        string[] looks = Game.Play(Game.ToLevel, "enter Reminder", "look", "leave Reminder", "look").Split("Transition (");

        // looks[1] is taken while the player is inside Reminder, and looks[2] after it has left.
        Assert.Contains("Come back to the fire", looks[1]);
        Assert.DoesNotContain("Come back to the fire", looks[2]);
    }

    [Fact]
    public void DeadTorchAndRefillOnAFullLightChangeNothing()
    {
        // The second half presses E at LitTorch with the light still full from the campfire, so no
        // refill should play.
        string output = Game.Play(Game.ToLevel, "enter DeadTorch", "press E", "wait 0.1", "leave DeadTorch", "enter LitTorch", "press E", "wait 1.1");

        Assert.Contains("error: Trying to lit an unlitable torch. What happened?", output);
        Assert.Null(GameObject.Find("DeadTorchFlame"));
        Assert.DoesNotContain("play TorchLight", output);
    }
}
