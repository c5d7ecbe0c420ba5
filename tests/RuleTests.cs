using UnityEngine;
using Xunit;

// The rules the jobs rest on, where a fault could hide.
public class RuleTests
{
    [Fact]
    public void AHitWithinASecondOfTheLastCostsNothing()
    {
        Play.StartLevel();
        Play.Until(() => Scenes.healthFill.fillAmount < 1);
        // Move the ship onto another asteroid at once: it hits, but the ship is invincible.
        Asteroid other = System.Array.Find(Object.FindObjectsOfType<Asteroid>(), a => a.transform.position.x > 20);
        Scenes.player.transform.position = other.transform.position;
        Play.Run("- 0.5");
        Assert.Equal(2f / 3, Scenes.healthFill.fillAmount, 3);
        Assert.Equal(1, Play.Count("sound: playerHit"));
    }

    [Fact]
    public void EscapeDuringXmitResumesXmit()
    {
        Play.StartLevel();
        Play.Run("Space 0.1", "Escape 0.1");
        Assert.Equal(GameMode.GMode.Pause, Play.Mode);
        Play.Run("ClosePausePanel", "- 0.1");
        Assert.Equal(GameMode.GMode.Xmit, Play.Mode);
        Assert.Equal(1, Time.timeScale);
    }
}
