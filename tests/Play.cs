using System.Linq;
using UnityEngine;

/// <summary>Drives the host as a player does: typed commands, and what they print.</summary>
static class Play {
    public static string Commands(params string[] commands) => Output.Of(() => {
        foreach (var command in commands) Host.Command(command);
    });

    /// <summary>A first start with nothing saved, up to the title screen.</summary>
    public static string ToTitle(bool clearSaved = true) {
        if (clearSaved) PlayerPrefs.DeleteAll();
        return Output.Of(Host.Start) + Commands("wait 5");
    }

    public static GameManager Manager => GameObject.Find("GameManager").GetComponent<GameManager>();

    public static GameObject Ninja => GameObject.Find("player");

    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>Runs frames for the seconds, or until done, tapping to jump each obstacle that comes close.</summary>
    public static string Survive(float seconds, System.Func<bool> done = null) => Output.Of(() => {
        for (int frame = 0; frame < seconds * 30 && !(done?.Invoke() ?? false); frame++) {
            var ninja = Ninja;
            bool close = ninja && ninja.transform.position.y < 0.45f && GameObject.FindGameObjectsWithTag("movementObj")
                .Any(o => o.GetComponent<BoxCollider2D>() != null && o.transform.position.x - ninja.transform.position.x is > 0.2f and < 0.5f);
            Host.Command(close ? "tap" : "wait 0.03");
        }
    });
}
