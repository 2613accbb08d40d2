// Does the engine's part for one short game: loads MainMenu, steps frames, presses what a player presses,
// loads the scene that a script asks for, and prints the engine's log as it goes.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

// Must come before the first LoadScene, because Host.LoadScene calls sceneBuilder with the scene's
// name to create its objects. With no builder, every scene would load empty.
Host.sceneBuilder = Scenes.Build;
Host.LoadScene("MainMenu");
// Run(0.5f) is round(0.5 / 0.02) = 25 frames. Scripts only get Awake and Start inside a Step, so
// the menu is live before any press.
Host.Run(0.5f);

Console.WriteLine("> press: characters");
// A script's scene load only takes effect at the end of a Host.Step, so each scene-changing press
// is followed by a Run that gives it those frames.
Object.FindObjectOfType<MainMenu>().toCharacterSelection();
Host.Run(0.5f);
var characters = Object.FindObjectOfType<CharacterSelection>();
Console.WriteLine("> press: next");
characters.next1();
Console.WriteLine($"character {characters.currentCharacter}: locked {characters.lockImg.activeSelf}, select button {characters.selectBtn.activeSelf}");
Console.WriteLine("> press: previous, then select");
characters.prev1();
Console.WriteLine($"character {characters.currentCharacter}: locked {characters.lockImg.activeSelf}, select button {characters.selectBtn.activeSelf}");
characters.toLevelSelection();
Host.Run(0.5f);

var levels = Object.FindObjectOfType<LevelSelection>();
Console.WriteLine("> press: level 2");
levels.selectLevel(2);
Console.WriteLine($"level 2: locked panel {levels.levelLockedPanel.activeSelf}, play button {levels.selectBtn.activeSelf}");
levels.toggleLockPanel(false);
Console.WriteLine("> press: level 1, then play");
levels.selectLevel(1);
Console.WriteLine($"level 1: play button {levels.selectBtn.activeSelf}");
levels.toGamePlay();
Host.Run(1.5f);

Console.WriteLine("> shoot the enemy cars");
var gpm = Object.FindObjectOfType<GamePlayManager>();
foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
{
    // A destroyed GameObject compares equal to null. The loop therefore fires one bullet per frame
    // until the Destroy called by EnemyCar.Damage takes effect in a Step.
    while (enemy != null)
    {
        var bullet = new GameObject("Bullet") { tag = "bullet" };
        bullet.transform.position = enemy.transform.position;
        bullet.AddComponent<Bullet>();
        // Hands the enemy's collider straight to the bullet's OnTriggerEnter, standing in for a
        // physics hit.
        bullet.SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
        Host.Step();
    }
    Console.WriteLine("kills: " + gpm.kills.text);
}
// Gives the gameplay scripts 150 more frames to react to the last kill.
Host.Run(3f);

Console.WriteLine();
Console.WriteLine("scene: " + Host.scene);
Console.WriteLine("level complete panel shown: " + gpm.levelCompletePanel.activeSelf);
Console.WriteLine("unlocked levels: " + PlayerPrefs.GetInt(GameConstants.unlockedLevels));
Console.WriteLine("analytics events: " + string.Join(", ", GameAnalyticsSDK.GameAnalytics.events));
