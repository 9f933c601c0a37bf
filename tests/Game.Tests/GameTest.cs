using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays on a new scene from the example host, with the input a player gives.</summary>
public abstract class GameTest
{
    protected readonly Scene s = Scene.Build();
    protected Collider body => s.player.GetComponent<SphereCollider>();
    protected void Run(float seconds) => s.Run(seconds);
    protected static bool Drawn(string text) => GUI.drawn.Any(d => d.text == text);

    protected void Tap(KeyCode key)
    {
        Input.held.Add(key);
        Run(0.02f);
        Input.held.Remove(key);
        Run(0.02f);
    }

    /// <summary>Runs the start, then gives the player the pistol (slot 1) in hand and the money.</summary>
    protected void StartArmed(int money = 0)
    {
        Run(0.1f);
        s.weapon.WeaponGive(1, true, 0, 0);
        s.player_sc.money = money;
    }
}
