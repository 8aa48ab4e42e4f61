using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    Text upper;

    void load()
    {
        Game.Load("Scenes/Story", () =>
        {
            var story = new GameObject().AddComponent<StoryClick>();
            upper = new GameObject().AddComponent<Text>();
            Engine.Set(story, "upperText", upper);
            Engine.Set(story, "middleText", new GameObject().AddComponent<Text>());
            Engine.Set(story, "lowerText", new GameObject().AddComponent<Text>());
        });
        Engine.scenes["Scenes/MainMenu"] = () => { };
        Engine.Step();
    }

    [Fact]
    public void SpaceLoadsTheMainMenu()
    {
        load();
        Input.Press("space");
        Engine.Step();
        Assert.Equal("Scenes/MainMenu", Engine.sceneName);
    }

    [Fact]
    public void AShowsTheFirstLine()
    {
        load();
        Input.Press("a");
        Engine.Step();
        Assert.Equal("A story about how things are here...", upper.text);
    }
}
