/*
 * Does the host's part for the main menu: builds the objects the scene holds (ShopControlScript,
 * canvascontrolscript, AudioManager with its sounds, an EventSystem), takes each Key=value argument
 * as a saved PlayerPref, runs the stand-in for two seconds and prints what the menu then shows.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    static void Main(string[] args)
    {
        foreach (string arg in args)
        {
            // Split with a count of 2 keeps any later '=' in the value, so "name=a=b" gives key
            // "name" and value "a=b"; an argument with no '=' ends the program with exit code 2
            // before any object is built.
            string[] pair = arg.Split('=', 2);
            if (pair.Length != 2)
            {
                Console.Error.WriteLine("Arguments are Key=value, as saved in PlayerPrefs: " + arg);
                Environment.Exit(2);
            }
            // A value that parses as an int is saved with SetInt and anything else with SetString,
            // so "coins=50" is saved as the int 50.
            if (int.TryParse(pair[1], out int number))
            {
                PlayerPrefs.SetInt(pair[0], number);
            }
            else
            {
                PlayerPrefs.SetString(pair[0], pair[1]);
            }
        }

        var audio = new GameObject("AudioManager");
        // The object stays inactive until sounds is set, since AudioManager.Awake walks sounds to
        // give each one an AudioSource.
        audio.SetActive(false);
        audio.AddComponent<AudioManager>().sounds = new[] { "click", "backgroundmusic", "coin" }
            .Select(name => new Sound { name = name, clip = new AudioClip { name = name } }).ToArray();
        audio.SetActive(true);
        new GameObject("EventSystem").AddComponent<EventSystem>();

        var canvases = new GameObject("CanvasControl");
        canvases.SetActive(false);
        Host.Wire(canvases.AddComponent<canvascontrolscript>());
        canvases.SetActive(true);

        var shopObject = new GameObject("ShopControl");
        shopObject.SetActive(false);
        var shop = shopObject.AddComponent<ShopControlScript>();
        Host.Wire(shop);
        Button[] stages = { shop.level2btn, shop.level3btn, shop.level4btn, shop.level5btn, shop.level6btn, shop.level7btn, shop.level8btn, shop.level9btn };
        foreach (Button button in stages.Append(shop.tutorialbtn))
        {
            button.gameObject.AddComponent<Animator>();
        }
        shop.particle.AddComponent<UIParticleSystem>();
        shopObject.SetActive(true);

        // At 60 frames a second this is 120 frames, or fewer if Application.Quit is called.
        Host.Run(2f);

        GameObject[] panels = { shop.magnumpanel, shop.desarteaglepanel, shop.oldshotgunpanel, shop.newshotgunpanel, shop.oldriflepanel, shop.newriflepanel };
        Console.WriteLine(shop.moneyAmountText.text);
        // DefaultIfEmpty prints "none" when no stage button is interactable; the gun panel line
        // has no such default and ends right after the colon when no panel is active.
        Console.WriteLine("Stage buttons open: " + string.Join(" ", stages.Where(b => b.interactable).Select(b => b.name).DefaultIfEmpty("none")));
        Console.WriteLine("Gun panel showing: " + string.Join(" ", panels.Where(p => p.activeSelf).Select(p => p.name)));
    }
}
