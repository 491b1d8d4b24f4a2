/*
 * Plays the memory game by watching the four lights frame by frame and pressing the buttons they
 * showed. A wrong first press counts one loss and replays the same three-light sequence. After
 * that, each correctly repeated sequence of three to eight lights counts one win, and the eighth
 * ends the level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MemoryTests : SceneTest
{
    /// <summary>
    /// Reads the lights as the player sees them, one at a time, until the sequence hands over.
    /// </summary>
    static int[] Watch(GameObject[] lights, int count)
    {
        var shown = new List<int>();
        bool was_on = false;
        // A light counts once, when it comes on after a frame with none lit, and is recorded as
        // its 1-based button number; polling gives up after 200 frames.
        for (int frame = 0; frame < 200 && shown.Count < count; frame++)
        {
            Frames(1);
            var on = Array.FindAll(new[] { 0, 1, 2, 3 }, i => lights[i].activeSelf);
            Assert.True(on.Length <= 1);
            if (on.Length == 1 && !was_on)
                shown.Add(on[0] + 1);
            was_on = on.Length == 1;
        }
        // Ten more frames pass after the last light before the caller starts pressing.
        Frames(10);
        Assert.Equal(count, shown.Count);
        return shown.ToArray();
    }

    [Fact]
    public void Repeating_each_longer_sequence_wins_and_the_last_round_ends_the_level()
    {
        var main = Main();
        var game = Add<minigame_two>();
        game.light_go = Objs(4, false);
        var won = Count(game.on_win);
        var lost = Count(game.on_lose);

        var shown = Watch(game.light_go, 3);
        // shown[0] % 4 + 1 always names another button: 4 becomes 1, and any other n becomes n +
        // 1.
        game.btn_press(shown[0] % 4 + 1);
        Assert.Equal(1, lost());
        Assert.Equal(shown, Watch(game.light_go, 3));

        for (int length = 3; length <= 8; length++)
        {
            if (length > 3)
                shown = Watch(game.light_go, length);
            Assert.False(main.game_over_panel.activeSelf);
            foreach (var light in shown)
                game.btn_press(light);
            // Wins run from 1 to 6 as lengths run from 3 to 8.
            Assert.Equal(length - 2, won());
        }
        Assert.True(main.game_over_panel.activeSelf);
        Assert.Equal(1, lost());
    }
}
