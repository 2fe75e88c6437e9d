// The host's scene builders: one per scene name the game loads. Each area adds its objects in a
// partial file (Scenes.<Area>.cs); a scene's parts run in the order below, then unset references get
// blank placeholders.
using System;
using UnityEngine;

static partial class Scenes
{
	public static void Register()
	{
		Scene("StartScene", () => StartScene());
		Scene("Loading", () => Loading());
		Scene("desert_scene", () => { DesertPlayer(); DesertHud(); DesertEconomy(); DesertFamily(); });
		Scene("Home", () => { HomePlayer(); HomeHud(); HomeEconomy(); HomeFamily(); });
		Scene("PlayerSettings", () => PlayerSettings());
		Scene("snowscene", () => { SnowPlayer(); SnowHud(); SnowEconomy(); });
		Scene("Tutorial", () => { TutorialPlayer(); TutorialHud(); });
	}

	static void Scene(string name, Action build)
	{
		EngineHost.RegisterScene(name, () => Host.Build(build));
	}

	static partial void StartScene();
	static partial void Loading();
	static partial void PlayerSettings();
	static partial void DesertPlayer();
	static partial void DesertHud();
	static partial void DesertEconomy();
	static partial void DesertFamily();
	static partial void HomePlayer();
	static partial void HomeHud();
	static partial void HomeEconomy();
	static partial void HomeFamily();
	static partial void SnowPlayer();
	static partial void SnowHud();
	static partial void SnowEconomy();
	static partial void TutorialPlayer();
	static partial void TutorialHud();
}
