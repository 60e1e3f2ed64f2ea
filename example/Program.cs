// The host's part: loads the example scene, seeds a save, then plays it frame by frame, delivering
// the clicks and contacts that input and physics would, and prints what the game shows.
using System;
using System.Linq;
using UnityEngine;

// Seeds the save with 250 orbs, enough for the first dash upgrade, which costs 100 in the scene's
// cost table.
PlayerPrefs.SetInt("orbs", 250);
LevelManager.levelno = 1;
LevelManager.worldno = 1;
Scene scene = new Scene();
// The first frame runs Start on each script of the active roots before any Update.
Run(1);

// Opening the menu runs OnEnable of the scripts in it; the next frame gives them Start and Update.
scene.gui.panels.menupanel.SetActive(true);
Run(1);
Console.WriteLine($"Menu opened: orbs {Orbs()}, menu music playing {scene.gui.soundbuttons.menusound.isPlaying}");
Entry();
scene.dash.Upgrade();
Console.WriteLine($"Upgrade clicked: orbs {Orbs()}");
// Fourteen frames of 0.1 seconds pass before the entry is printed again; the upgrade test waits as
// long to see the new level in the labels.
Run(14);
Entry();
scene.gui.panels.menupanel.SetActive(false);

for (int step = 0; step < 5; step++)
{
    // The player moves one unit right per step, and the camera gets three frames to close in, so
    // the printed camera x trails the player's.
    scene.player.transform.Translate(new Vector3(1, 0, 0));
    Run(3);
    Console.WriteLine($"Player at x {scene.player.transform.position.x}, camera at x {scene.follow.transform.position.x:0.00}");
}

// Contacts are delivered by calling OnTriggerEnter2D with the player's tagged body collider.
scene.orb.gameObject.SendMessage("OnTriggerEnter2D", scene.body);
Console.WriteLine($"Orb touched: orbs collected {scene.level.orbsCollected}");
GameObject shuriken = new GameObject("Shuriken") { tag = "shuriken" };
scene.spawner.gameObject.SendMessage("OnTriggerEnter2D", shuriken.AddComponent<BoxCollider2D>());
// Copies are named with (Clone), and Find matches only active objects, so finding an orb copy
// tells the drop from a bomb.
Console.WriteLine($"Shuriken hit the spawner: it dropped {(GameObject.Find("Orb(Clone)") ? "an orb" : "a bomb")}");
// The spawner counts as removed only after a frame has run.
Run(1);
Console.WriteLine($"Spawner removed: {!scene.spawner}");

scene.wavestop.gameObject.SendMessage("OnTriggerEnter2D", scene.body);
Console.WriteLine($"Wave stop reached: active waves {Waves()}");
scene.finish.gameObject.SendMessage("OnTriggerEnter2D", scene.body);
Console.WriteLine($"Finish reached: active waves {Waves()}; complete panel: world {scene.complete.hours.text}, orbs {scene.complete.availabletext.text}; saved orbs {PlayerPrefs.GetInt("orbs")}");

scene.killzone.gameObject.SendMessage("OnTriggerEnter2D", scene.body);
Console.WriteLine($"Fell into the kill zone: game over {scene.gameover.gameObject.activeInHierarchy}, rewarded video {scene.gameover.rewardedvideoButton.activeInHierarchy}, interstitials left {scene.ads.threshold}");

void Run(int frames)
{
    for (int frame = 0; frame < frames; frame++)
    {
        Engine.RunFrame(0.1f);
    }
}

string Orbs()
{
    return string.Join(", ", scene.gui.orbtexts.Select(label => label.text));
}

string Waves()
{
    return string.Join(", ", scene.level.waves.Where(wave => wave.activeInHierarchy).Select(wave => wave.name));
}

void Entry()
{
    Texts texts = scene.dash.texts;
    Console.WriteLine($"Dash entry: level {texts.CurrNoOfUpgrade.text}, cost {texts.AbilityCost.text}, cooldown {texts.Abilitycooldown.text}");
}
