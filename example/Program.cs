// The start: does the engine's part, as Unity would, from the main menu through a level and back,
// feeding input as a player would and printing what happens.
using System;
using UnityEngine;

public static class Program
{
    static int scene = -1;
    static Manager.GameStates state = Manager.GameStates.NONE;

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
            if (Application.loadedLevel != scene)
            {
                scene = Application.loadedLevel;
                Console.WriteLine("scene " + scene + " loaded");
            }
            if (Manager.Instance.GameState != state)
            {
                state = Manager.Instance.GameState;
                Console.WriteLine("state " + state);
            }
        }
    }

    static void Press(string button)
    {
        Input.SetButton(button, true);
        Run(1);
        Input.SetButton(button, false);
        Run(1);
    }

    static void Click(string item)
    {
        Console.WriteLine("click " + item);
        GameObject.Find(item).GetComponent<tk2dUIItem>().Click();
        Run(3);
    }

    static void ShowMenu()
    {
        string labels = "";
        for (int n = 1; n <= 4; n++)
        {
            labels += " Level" + n + "=\"" + GameObject.Find("Level" + n).GetComponentInChildren<tk2dTextMesh>().text + "\"";
        }
        Console.WriteLine("menu:" + labels + " Music=\"" + GameObject.Find("MusicLabel").GetComponent<tk2dTextMesh>().text + "\"");
    }

    public static void Main()
    {
        Engine.sceneBuilder = Scenes.Build;
        Application.LoadLevel(0);
        Run(3);
        ShowMenu();
        Click("Level1");
        Console.WriteLine("hold right");
        Input.SetAxis("Horizontal", 1);
        for (int i = 0; i < 600 && state != Manager.GameStates.LEVEL_COMPLETE; i++)
        {
            Run(1);
        }
        Input.SetAxis("Horizontal", 0);
        Console.WriteLine("press Jump");
        Press("Jump");
        Run(3);
        Console.WriteLine("press Escape twice");
        Press("Escape");
        Press("Escape");
        Console.WriteLine("press Escape");
        Press("Escape");
        Click("GoToMenu");
        ShowMenu();
    }
}
