using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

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
        SceneManager.scenes["gameScene"] = GameScene;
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

    /// <summary>
    /// A prompt takes a second from the spawner to the wall and cannot pass the wall's trigger in
    /// one frame; it meets the trigger 0.25 from the wall, inside the awesome distance of 0.5.
    /// </summary>
    private static void GameScene()
    {
        GameController game = new GameObject("gameController").AddComponent<GameController>();
        game.confirmPanel = new GameObject("confirmPanel");
        game.confirmPanel.SetActive(false);
        game.spawner = new GameObject("spawner");
        game.spawner.transform.position = new Vector3(2f, 0f, 0f);
        game.speedX = 2;
        game.wall = new GameObject("wall");
        Collider2D wall = game.wall.AddComponent<Collider2D>();
        wall.isTrigger = true;
        wall.radius = 0.15f;
        game.wall.AddComponent<DetectaColisao>().controller = game;
        string[] moves = { "soquinho", "cima", "baixo", "tras", "frente" };
        game.botoes = Array.ConvertAll(moves, move =>
        {
            GameObject prompt = GameObject.CreatePrefab(move);
            prompt.tag = "Enemy";
            prompt.AddComponent<Rigidbody2D>();
            prompt.AddComponent<Collider2D>().radius = 0.1f;
            return prompt;
        });
        game.txtCombo = new GameObject("txtCombo").AddComponent<Text>();
        game.txtMultiplier = new GameObject("txtMultiplier").AddComponent<Text>();
        game.animator = new GameObject("feedback").AddComponent<Animator>();
        game.animator.defaultState = "feedback_idle";
        game.maos = new GameObject("maos").AddComponent<Animator>();
        game.maos.defaultState = "mao_idle";
        string[] hands = { "mao_baixo", "mao_cima", "mao_frente", "mao_idle", "mao_tras", "mao_soquinho", "mao_extra" };
        game.maos_desab = Array.ConvertAll(hands, hand => new GameObject(hand));
        foreach (GameObject hand in game.maos_desab)
        {
            hand.SetActive(hand.name == "mao_idle");
        }
        game.audioplayer = Source("audioplayer", null);
        game.musica_fundo = Source("musica_fundo", "background music");
        game.musica_fundo.playOnAwake = true;
        game.musica_fundo.volume = 0.05f;
        game.sons = Array.ConvertAll(new[] { "soquinho", "cima", "baixo", "tras", "frente", "miss", "ending" }, name => new AudioClip { name = name + " sound" });
        game.musicas = new[] { new AudioClip { name = "wave over music" } };
    }

    private static AudioSource Source(string name, string clip)
    {
        AudioSource source = new GameObject(name).AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }
}
