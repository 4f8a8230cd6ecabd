using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part. It builds the scenes that the scripts load by name, as the
/// Unity editor would have saved them, loads startGame and runs one frame per line of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Run(Console.In);
    }

    public static void Run(TextReader input)
    {
        SceneManager.scenes["startGame"] = StartGame;
        SceneManager.scenes["creditScene"] = CreditScene;
        SceneManager.LoadScene("startGame");
        Engine.Run(input);
    }

    private static void StartGame()
    {
        MenuManager menu = new GameObject("menuManager").AddComponent<MenuManager>();
        menu.menu = Source("menu", "menu music");
        menu.menu.playOnAwake = true;
        menu.selected = Source("selected", "selection sound");
    }

    private static void CreditScene()
    {
        new GameObject("credits").AddComponent<CreditMaganer>();
    }

    private static AudioSource Source(string name, string clip)
    {
        AudioSource source = new GameObject(name).AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }
}
