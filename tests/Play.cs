using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A new run of the game on the engine stand-in, with the example's scenes.
static class Play
{
    // Resets everything, sets what `before` sets, then loads the scene and runs its first frames.
    public static void Scene(string name, System.Action before = null)
    {
        Host.Reset();
        Host.echo = false;
        GameConstants.activeLevel = GameConstants.activeCharacter = GameConstants.toggleAdCheck = 1;
        GameConstants.rateUsCount = GameConstants.enemyDeadCount = 0;
        GameConstants.isLevelFail = GameConstants.isLevelComplete = GameConstants.firstObjectiveCleared = false;
        GameConstants.grenadeCheck = GameConstants.isShooting = GameConstants.isRocket = GameConstants.pauseCheck = false;
        before?.Invoke();
        Host.sceneBuilder = Scenes.Build;
        Host.LoadScene(name);
        Host.Run(0.1f);
    }

    public static GamePlayManager Level(int level, System.Action before = null)
    {
        Scene("GamePlay", () => { GameConstants.activeLevel = level; before?.Invoke(); });
        return Find<GamePlayManager>();
    }

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    public static GameObject Shot(string tag, GameObject target)
    {
        var shot = new GameObject(tag) { tag = tag };
        shot.AddComponent<Bullet>().explosion = new GameObject("Explosion");
        shot.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
        return shot;
    }
}
