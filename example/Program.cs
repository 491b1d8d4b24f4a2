// Level 3 on the engine stand-in: builds in code the objects that the level's scene would hold,
// wires their events as the scene would, then clicks a light for each number read (0-23) and the
// skip button for "skip", printing the board after each frame.
using System;
using UnityEngine;

class Program
{
    const float frame = 1 / 60f;

    static void Main()
    {
        var level_complete = new GameObject("level_complete");
        level_complete.SetActive(false);
        var main = new GameObject("main_controller").AddComponent<m_controller>();
        main.game_over_panel = level_complete;

        var board = new GameObject("lights").AddComponent<minigame>();
        board.lights = new GameObject[24];
        for (int i = 0; i < 24; i++)
        {
            int n = i;
            board.lights[n] = new GameObject("light_" + n);
            board.lights[n].AddComponent<SpriteRenderer>().enabled = false;
            board.lights[n].AddComponent<BoxCollider2D>();
            board.lights[n].AddComponent<button_enabler>().on_down.AddListener(() => board.push_light(n));
        }
        main.minigame_lvl3 = board;

        var skip = new GameObject("skip");
        var skip_button = skip.AddComponent<skip_lvl3>();
        skip.AddComponent<button_enabler>().on_down.AddListener(skip_button.skip_lvl);

        // In the game an animation's event reaches finish.onevent once the puzzle is won.
        board.on_win.AddListener(new GameObject("finish").AddComponent<finish>().onevent);

        Engine.Frame(frame);
        print_board(board, level_complete);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            GameObject target;
            if (line.Trim() == "skip")
                target = skip;
            else if (int.TryParse(line, out int n) && n >= 0 && n < 24)
                target = board.lights[n];
            else
            {
                Console.WriteLine("?");
                continue;
            }
            target.SendMessage("OnMouseDown");
            target.SendMessage("OnMouseUp");
            Engine.Frame(frame);
            print_board(board, level_complete);
        }
    }

    static void print_board(minigame board, GameObject level_complete)
    {
        for (int r = 0; r < 4; r++)
        {
            string row = string.Empty;
            for (int c = 0; c < 6; c++)
                row += board.lights[r * 6 + c].GetComponent<SpriteRenderer>().enabled ? "#" : ".";
            Console.WriteLine(row);
        }
        if (level_complete.activeSelf)
            Console.WriteLine("level complete");
    }
}
