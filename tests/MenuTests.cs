using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void SplashShowsThenTheMenuAfterTwoSeconds()
    {
        var game = new Session();
        Assert.Contains("sprite splash", game.Do("look"));
        Assert.DoesNotContain("button play", game.Do("look"));
        game.Wait(2.1f);
        string screen = game.Do("look");
        Assert.DoesNotContain("sprite splash", screen);
        Assert.True(GameObject.Find("menu").activeSelf);
        Assert.Contains("button play", screen);
    }
}
