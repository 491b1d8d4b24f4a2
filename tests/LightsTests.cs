/*
 * Builds level 3's board of 24 lights, all off at first, each wired to push_light with its own
 * index. The tests click lights and read which renderers are enabled to check the toggle pattern
 * and the win event. A full board is reached by inverting every light directly and then clicking
 * light 7 again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LightsTests : SceneTest
{
    /// <summary>
    /// Level 3's board as its scene joins it: each light's button calls push_light with its number.
    /// </summary>
    static minigame Board()
    {
        var board = Add<minigame>("lights");
        board.lights = Objs(24);
        for (int i = 0; i < 24; i++)
        {
            // Each lambda captures its own copy of the index; capturing i would give every
            // listener the loop's final value, 24.
            int n = i;
            board.lights[n].AddComponent<SpriteRenderer>().enabled = false;
            board.lights[n].AddComponent<button_enabler>().on_down.AddListener(() => board.push_light(n));
        }
        Frames(1);
        return board;
    }

    /// <summary>
    /// Returns the indices of lit lights in ascending order, so they compare directly with the
    /// sorted expected arrays.
    /// </summary>
    static int[] Lit(minigame board) => Enumerable.Range(0, 24).Where(i => board.lights[i].GetComponent<SpriteRenderer>().enabled).ToArray();

    [Fact]
    public void A_click_toggles_the_light_and_its_neighbours_and_a_full_board_wins()
    {
        var board = Board();
        var won = Count(board.on_win);

        Click(board.lights[7]);
        // The expected sets fit rows of six. Even rows reach the same and next column above and
        // below, and odd rows reach the previous and same column, so light 7 (row 1, column 1)
        // also toggles 0, 1, 12 and 13.
        Assert.Equal(new[] { 0, 1, 6, 7, 8, 12, 13 }, Lit(board));

        // Inverting the renderers directly leaves the 17 lights outside light 7's set on without a
        // win. Clicking 7 again then turns on the remaining 7 and fills all 24.
        foreach (var light in board.lights)
            light.GetComponent<SpriteRenderer>().enabled = !light.GetComponent<SpriteRenderer>().enabled;
        Assert.Equal(0, won());
        Click(board.lights[7]);
        Assert.Equal(24, Lit(board).Length);
        Assert.Equal(1, won());
    }

    [Theory]
    [InlineData(0, new[] { 0, 1, 6, 7 })]
    [InlineData(5, new[] { 4, 5, 11 })]
    [InlineData(6, new[] { 0, 6, 7, 12 })]
    [InlineData(17, new[] { 11, 16, 17, 23 })]
    [InlineData(18, new[] { 12, 18, 19 })]
    public void Lights_at_the_ends_of_a_row_do_not_wrap_into_another_row(int light, int[] toggled)
    {
        var board = Board();
        Click(board.lights[light]);
        Assert.Equal(toggled, Lit(board));
    }
}
