// Starts the game as the engine would: builds the scene, then runs frames with the input a
// player gives (stick, shop button, house button), printing what the player sees each second.
using System;
using System.Linq;
using UnityEngine;

Scene scene = Scene.Build();
for (int second = 1; second <= 6; second++)
{
    if (second == 1) scene.input.money_bonus = 20000;
    if (second == 2) scene.input.weapon_buy = true;
    if (second == 3) scene.input.movement = new Vector2(0, -1);
    if (second == 5)
    {
        scene.input.movement = new Vector2(0, 0);
        scene.input.houseBuyButton.down_pressed = true;
    }
    scene.Run(1);
    string labels = string.Join(" | ", GUI.drawn.Where(d => d.kind == "label" && !string.IsNullOrEmpty(d.text)).Select(d => d.text));
    Console.WriteLine($"{second}s money {scene.player_sc.money}, health {scene.player_sc.label_health.text}%, weapon {scene.player_sc.label_weapon_name.text}, at {scene.player.position}: {labels}");
}
