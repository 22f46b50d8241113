using UnityEngine;
using Xunit;

/// <summary>
/// The city map button, the wave banner and the hit effect.
/// </summary>
public class EffectTests : SceneTest
{
    [Theory]
    [InlineData(true, 10, true)]
    [InlineData(true, 9, false)]
    [InlineData(false, 0, false)]
    public void MapButtonUnlocksAtTenForestLevels(bool hasKey, int forestLevels, bool unlocked)
    {
        if (hasKey) PlayerPrefs.SetInt("ForestLevelsCompleted", forestLevels);

        MapScene map = MapScene.Build();

        Assert.Equal(!unlocked, map.lockObj.activeSelf);
        Assert.Equal(unlocked, map.button.interactable);
        Assert.Equal(unlocked, map.flash.GetBool("flashMap"));
    }

    [Fact]
    public void BannerHidesTwoSecondsAfterEachTimeItIsShown()
    {
        // The level shows its title at the first frame and nothing more until the friend walks
        LevelScene scene = LevelScene.Build("Forest_uphillSniperHunt");

        PlayUntil(2.0f);
        Assert.True(scene.banner.activeSelf);
        PlayUntil(2.2f);
        Assert.False(scene.banner.activeSelf);

        scene.banner.SetActive(true);
        PlayUntil(4.1f);
        Assert.True(scene.banner.activeSelf);
        PlayUntil(4.3f);
        Assert.False(scene.banner.activeSelf);
    }

    [Fact]
    public void HitEffectIsGoneAfterItsDeadTime()
    {
        LevelScene.Build("Forest_mazesurvival");
        PlayUntil(1.0f);

        GameObject effect = LevelScene.HitEffect(new Vector3(1, 0, 1));
        PlayUntil(1.9f);
        Assert.False(effect == null);
        PlayUntil(2.1f);
        Assert.True(effect == null);
    }
}
