using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    [Fact]
    public void SpaceLoadsTheMainMenu()
    {
        Game.Load("Scenes/Story");
        Game.Press("space");
        Assert.Equal("Scenes/MainMenu", Engine.sceneName);
    }

    [Fact]
    public void AShowsTheFirstLine()
    {
        Game.Load("Scenes/Story");
        Game.Press("a");
        Assert.Equal("A story about how things are here...", Game.Find("Upper").GetComponent<Text>().text);
    }
}
