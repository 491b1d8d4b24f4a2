/*
 * Plays the sliding-path board: the player picks a start cell, then each turn slides the path one
 * way until it stops. Covering every free cell wins that level and loads the next one with new red
 * cells. Cells are read through their child order under the board. Six solved levels end the level
 * and light every indicator, while a dead end wipes the path and keeps the same level.
 */
using UnityEngine;
using Xunit;

public class SlidingPathTests : SceneTest
{
    readonly m_controller main;
    readonly m_g_cont board;

    public SlidingPathTests()
    {
        main = Main();
        board = Add<m_g_cont>("panel");
        board.green_element = Obj("green");
        board.red_element = Obj("red");
        board.grid = Obj("grid", false);
        board.btn_ok_obj = Obj("ok", false);
        board.indicators = Objs(6, false);
        Frames(1);
        // set_active is what makes the hidden grid visible, as the first test asserts.
        board.set_active();
        Frames(1);
    }

    /// <summary>
    /// The cells that Start places under the board, green (layer 0) and red (layer 1).
    /// </summary>
    GameObject Cell(int x, int y, int layer = 0) => board.transform.GetChild((x * 6 + y) * 2 + layer).gameObject;

    /// <summary>
    /// Moves the start selection from cell (0, 0) right x times and down y times, then confirms it
    /// with btn_ok, which hides the OK button.
    /// </summary>
    void Start_at(int x, int y)
    {
        for (int i = 0; i < x; i++)
            board.turn_right();
        for (int i = 0; i < y; i++)
            board.turn_down();
        board.btn_ok();
    }

    void Slide(string moves)
    {
        foreach (var move in moves)
        {
            if (move == 'L') board.turn_left();
            if (move == 'R') board.turn_right();
            if (move == 'U') board.turn_up();
            if (move == 'D') board.turn_down();
            // Eight frames of 0.11 seconds give each slide time to finish before the next turn.
            Frames(8, 0.11f);
        }
    }

    [Fact]
    public void A_path_through_every_free_cell_wins_level_0_and_loads_the_next()
    {
        var won = Count(board.sound_win);
        Assert.True(board.grid.activeSelf);
        // Level 0 has exactly two red cells, at (2, 3) and (0, 2). Red cells are the odd children,
        // so Cell(2, 3, 1) is child (2 * 6 + 3) * 2 + 1 = 31.
        Assert.True(Cell(2, 3, 1).activeSelf && Cell(0, 2, 1).activeSelf);
        int red = 0;
        for (int i = 1; i < board.transform.childCount; i += 2)
            red += board.transform.GetChild(i).gameObject.activeSelf ? 1 : 0;
        Assert.Equal(2, red);

        Start_at(0, 1);
        Assert.False(board.btn_ok_obj.activeSelf);
        // Sliding up from (0, 1) marks that start cell green.
        Slide("U");
        Assert.True(Cell(0, 1).activeSelf);
        Slide("RDLURDRULDRD");
        Assert.Equal(1, won());
        // Only the first indicator is lit, and the next level clears the path and shows a red cell
        // at (4, 1).
        Assert.Equal(new[] { true, false, false, false, false, false }, Active(board.indicators));
        Assert.True(board.btn_ok_obj.activeSelf);
        Assert.False(Cell(0, 1).activeSelf);
        Assert.True(Cell(4, 1, 1).activeSelf);
    }

    [Fact]
    public void A_slide_stops_when_blocked_and_a_dead_end_wipes_the_path()
    {
        Start_at(1, 0);
        // Sliding down from (1, 0) marks column 1's cells from row 0 through row 4 and leaves the
        // columns beside it untouched.
        Slide("D");
        for (int y = 0; y < 5; y++)
            Assert.True(Cell(1, y).activeSelf);
        Assert.False(Cell(2, 0).activeSelf || Cell(0, 0).activeSelf);

        // After L and U there is no move left. Within 30 more frames the path from row 1 down is
        // gone, the OK button is back, and level 0's red cell remains.
        Slide("LU");
        Frames(30, 0.11f);
        for (int y = 1; y < 6; y++)
            Assert.False(Cell(1, y).activeSelf);
        Assert.True(board.btn_ok_obj.activeSelf);
        Assert.True(Cell(2, 3, 1).activeSelf);
        Assert.False(main.game_over_panel.activeSelf);
    }

    [Fact]
    public void Solving_the_sixth_level_ends_the_level()
    {
        // Each tuple holds a level's start x, start y and moves, in level order.
        var solutions = new[] { (0, 1, "URDLURDRULDRD"), (1, 5, "RULURDLDLURD"), (2, 2, "LDRULURURULDLUL"),
            (4, 2, "DLURDRULURURD"), (2, 0, "LDRDRULDRDLULURU"), (2, 2, "RDLDLURDLDR") };
        foreach (var (x, y, moves) in solutions)
        {
            Assert.False(main.game_over_panel.activeSelf);
            Start_at(x, y);
            Slide(moves);
        }
        Assert.True(main.game_over_panel.activeSelf);
        Assert.DoesNotContain(false, Active(board.indicators));
    }
}
