/*
 * Checks that switching scenes loads the new scene before unloading the old one. The menu stays
 * loaded until two steps pass, and ManagersScene stays loaded throughout.
 */
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests
{
	[Fact]
	public void SwitchingLoadsTheNewSceneThenUnloadsTheOld()
	{
		Session s = Harness.Start();
		Assert.True(Harness.Loaded("Menu"));
		Assert.Equal("Menu", GameSceneManager.instance.otherActiveScene.name);
		GameSceneManager.instance.switchToScene("Game");
		Assert.True(Harness.Loaded("Menu"));
		s.Run(2);
		Assert.Equal("Game", GameSceneManager.instance.otherActiveScene.name);
		Assert.False(SceneManager.GetSceneByName("Menu").IsValid());
		Assert.True(Harness.Loaded("ManagersScene"));
		Assert.Empty(Engine.errors);
	}
}
