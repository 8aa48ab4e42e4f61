/*
 * Runs the story scene: space skips to the main menu, a shows the first line and a second press
 * moves on, and the story plays once before loading the main menu.
 */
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

    [Fact]
    public void APlaysTheStoryOnceThenLoadsTheMainMenu()
    {
        Game.Load("Scenes/Story");
        var upper = Game.Find("Upper").GetComponent<Text>();
        Game.Press("a");
        Engine.Run(10);
        Game.Press("a");
        Assert.NotEqual("A story about how things are here...", upper.text);
        Engine.Run(60);
        // After seventy seconds the story is still running; within another three hundred it loads
        // the main menu.
        Assert.Equal("Scenes/Story", Engine.sceneName);
        Engine.Run(300);
        Assert.Equal("Scenes/MainMenu", Engine.sceneName);
    }
}
