using System;
using Borealis;

/// <summary>
/// The start: does the engine's part for the start scene (the main menu) at 60 frames a second.
/// Each typed line is a key (up, down, enter, esc) or a number of frames to wait; what changed is
/// printed after it. Reading an ended input ends it.
/// </summary>
public static class Program
{
    const float Step = 1f / 60f;

    public static void Main()
    {
        StartScene scene = StartScene.Build();
        Engine.Step(Step);
        string last = null;
        Console.WriteLine("Keys: up, down, enter, esc, or a number of frames to wait.");
        while (true)
        {
            string now = $"row {scene.menu.GetMenuNum()} | on: {scene.ActivePages()} | camera: {SceneManager.mainCamera?.name}"
                + $" | scene: {SceneManager.activeScene ?? "startscene.sc"}{(SceneManager.quit ? " | quit" : "")}";
            if (now != last) Console.WriteLine(now);
            last = now;
            if (SceneManager.quit) return;

            string line = Console.ReadLine();
            if (line == null) return;
            line = line.Trim().ToLowerInvariant();
            if (int.TryParse(line, out int frames))
            {
                for (int i = 0; i < frames; i++) Engine.Step(Step);
                continue;
            }
            KeyCode? key = line switch
            {
                "up" => KeyCode.UpArrow,
                "down" => KeyCode.DownArrow,
                "enter" => KeyCode.Return,
                "esc" => KeyCode.Escape,
                _ => null,
            };
            if (key == null)
            {
                Console.WriteLine("? up, down, enter, esc or a number");
                continue;
            }
            Engine.Step(Step, key.Value);
            Engine.Step(Step);
        }
    }
}
