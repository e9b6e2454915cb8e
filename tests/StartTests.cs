/*
 * Starts saved levels and checks the loading screen, the music, the objective text and where the
 * level's child markers place the player and car.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : MissionTest
{
    [Fact]
    public void SavedLevelLoadsBehindTheLoadingScreenThenShowsItsObjective()
    {
        Start(3);
        Assert.True(Active("loadingScreenObject"));
        Assert.False(Active("objective_dailoug"));
        Assert.Equal("gpSound", Part<AudioSource>("musicSource").clip.name);
        Assert.True(Part<AudioSource>("musicSource").isPlaying);

        // After 2 s the loading screen gives way to the objective; Level3's child 1 marks the
        // player's spot and child 0 the car's.
        Do("wait 2");
        Assert.False(Active("loadingScreenObject"));
        Assert.True(Active("objective_dailoug"));
        Assert.Equal("Level 3 objective", Part<Text>("objective_dailoug_text").text);
        Assert.True(Active("Level3"));
        Assert.False(Active("Level2"));
        Assert.Equal(Obj("Level3").transform.GetChild(1).position, Obj("thirdPersonPlayer").transform.position);
        Assert.Equal(Obj("Level3").transform.GetChild(0).position, Obj("playerCar").transform.position);
        Assert.True(Active("CityMap"));
    }

    [Fact]
    public void LevelSevenStartsWithoutTheCityMap()
    {
        // Level 7 places thirdPersonPlayer2 at its child 1 and hides the city map.
        Start(7);
        Assert.False(Active("CityMap"));
        Assert.Equal(Obj("Level7").transform.GetChild(1).position, Obj("thirdPersonPlayer2").transform.position);
    }
}
