// The start: steps the game's three scenes, built by Scenes, and prints each step's result.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Setup();
SceneManager.LoadScene(0);
// StepUntil gives up after 1000 frames and then prints whatever scene is active. Here the loading
// scene's async load moves to map.
StepUntil("map");
// One more frame, so the new map objects get their first Start and Update before the camera size
// is read.
Engine.Step();
Console.WriteLine($"Map camera size: {Camera.main.orthographicSize} at {Application.targetFrameRate} frames a second");
StepUntil("game");

// At 1080 by 1920, (640, 292) is 100 pixels right of and 100 above the cannon's screen point (540,
// 192).
Input.mousePosition = new(640, 292, 0);
Input.SetMouseButton(true);
Scenes.Steps(5);
// The release is only seen by the next Step, which is the first of the 25 steps below.
Input.SetMouseButton(false);
Console.WriteLine($"Cannon angle: {Scenes.cannon.transform.rotation.eulerAngles.z}");
var line = Scenes.line.GetComponent<LineRenderer>();
Console.WriteLine($"Aim line ends at {line.positions[1]} with {line.positions.Length} vertices");
Console.WriteLine($"Background: {Scenes.background.GetComponent<Image>().sprite.name}");

Scenes.cannon.PlayShootParticles();
AudioManager.Instance.PlayPopUpAudio(new AudioClip { name = "popup" });
Scenes.Steps(25);
Console.WriteLine($"Shot: {Scenes.cannon.GetComponent<Animator>().trigger}, clip vertices {string.Join(" ", Scenes.flash.frames[0][0].vertices)} tinted {Scenes.flash.settings.animationColorMultiplier}");
var popupSound = Camera.main.GetComponent<AudioSource>();
Console.WriteLine($"Popup sound {popupSound.clip.name} playing: {popupSound.isPlaying}");
Console.WriteLine($"Coin angle: {Scenes.coin.transform.rotation.eulerAngles.y}");
Console.WriteLine($"Popup gone: {Scenes.popup == null}");

void StepUntil(string scene)
{
    for (int i = 0; i < 1000 && SceneManager.GetActiveScene().name != scene; i++) Engine.Step();
    Console.WriteLine($"Active scene: {SceneManager.GetActiveScene().name}");
}
