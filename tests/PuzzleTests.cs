/*
 * Solves five puzzles through their handlers: a clock set digit by digit, ten symbol slots that
 * cycle sprites, a layered circuit of switches, twelve buttons pressed in order with a progress
 * bar, and six pieces that swap sides across a gap. Each test feeds fixed inputs, asserts the
 * visible state after the key steps and counts the win event. The clock test also checks that the
 * level-complete panel opens.
 */
using UnityEngine;
using Xunit;

public class PuzzleTests : SceneTest
{
    [Fact]
    public void The_clock_cursor_and_digits_wrap_and_21_30_ends_the_level()
    {
        var main = Main();
        var clock = Add<set_time>();
        clock.disp_cursor = Add<TextMesh>("cursor");
        clock.disp_time = Add<TextMesh>("time");
        var won = Count(clock.on_win);
        Frames(1);

        // Moving left from the first position wraps the cursor to the last one, drawn after four
        // spaces.
        clock.btn_left();
        Frames(1);
        Assert.Equal("    █", clock.disp_cursor.text);
        clock.btn_right();
        // Moving right wraps the cursor back to the first digit, and pressing down turns that
        // digit's 0 into 9.
        clock.btn_dwn();
        Frames(1);
        Assert.Equal("█", clock.disp_cursor.text);
        Assert.Equal("90:00", clock.disp_time.text);

        // 9 wraps to 0, then 2, 1 and 3 go into the first three digits.
        foreach (var press in "uuururuu")
        {
            if (press == 'u') clock.btn_up();
            else clock.btn_right();
        }
        // 21:20 does not win; the final up press makes 21:30.
        Assert.Equal(0, won());
        clock.btn_up();
        Frames(1);
        Assert.Equal("21:30", clock.disp_time.text);
        Assert.Equal(1, won());
        Assert.True(main.game_over_panel.activeSelf);
    }

    [Theory]
    [InlineData("0517293468", 1)]
    [InlineData("0550293468", 0)]
    public void Five_pairs_of_distinct_symbols_win(string layout, int wins)
    {
        var sym = Add<sym_cont>();
        sym.symbols_sources = new Sprite[10];
        sym.symbols_objs = new SpriteRenderer[10];
        for (int i = 0; i < 10; i++)
        {
            sym.symbols_sources[i] = new Sprite();
            sym.symbols_objs[i] = Add<SpriteRenderer>("symbol" + i);
        }
        var won = Count(sym.on_win);

        for (int slot = 0; slot < 10; slot++)
            for (int press = (layout[slot] - '0' - slot + 10) % 10; press > 0; press--)
                sym.press_but(slot);
        for (int slot = 0; slot < 10; slot++)
            Assert.Same(sym.symbols_sources[layout[slot] - '0'], sym.symbols_objs[slot].sprite);
        // The first layout uses every symbol once and wins. The second shows 0 and 5 twice each
        // and gets no win.
        Assert.Equal(wins, won());
    }

    [Fact]
    public void Arrows_follow_the_layer_and_only_the_right_switches_win()
    {
        var circuit = Add<layers_cnt>();
        circuit.ar_left = Obj("left", false);
        circuit.ar_right = Obj("right");
        circuit.layers = Objs(4);
        circuit.burn = Obj("burn", false);
        circuit.main_switch = Obj("power", false);
        circuit.switches = new btn_switch[13];
        for (int i = 0; i < 13; i++)
        {
            circuit.switches[i] = Add<btn_switch>("switch" + i);
            circuit.switches[i].switch_cap = Obj("cap" + i);
        }
        var won = Count(circuit.on_win);
        Frames(1);

        // Three presses reach the last layer, where the right arrow hides and the left one shows;
        // three presses back mirror this.
        for (int i = 0; i < 3; i++)
            circuit.press_right();
        Assert.Equal(new[] { false, false, false, true }, Active(circuit.layers));
        Assert.True(circuit.ar_left.activeSelf && !circuit.ar_right.activeSelf);
        for (int i = 0; i < 3; i++)
            circuit.press_left();
        Assert.Equal(new[] { true, false, false, false }, Active(circuit.layers));
        Assert.True(!circuit.ar_left.activeSelf && circuit.ar_right.activeSelf);

        // Clicking switches 1, 3, 5, 9 and 12 gives the set that the power check accepts.
        foreach (var i in new[] { 1, 3, 5, 9, 12 })
            circuit.switches[i].gameObject.SendMessage("OnMouseDown");
        circuit.dc_power();
        Assert.Equal(1, won());
        Assert.False(circuit.burn.activeSelf);
        Assert.True(circuit.main_switch.activeSelf);

        // dc_crush turns the main switch off and every switch on with its cap shown, so powering
        // again burns and adds no win.
        circuit.dc_crush();
        Assert.False(circuit.main_switch.activeSelf);
        foreach (var sw in circuit.switches)
            Assert.True(sw.switch_satus && sw.switch_cap.activeSelf);
        circuit.dc_power();
        Assert.True(circuit.burn.activeSelf);
        Assert.Equal(1, won());
    }

    [Fact]
    public void Buttons_in_order_fill_the_bar_a_wrong_one_restarts_and_complete_moves_on()
    {
        var order = Add<cont_btns_lv5>();
        order.buttons = Objs(12);
        order.tx_percent_progress = Add<TextMesh>("bar");
        order.tx_percent = Add<TextMesh>("percent");
        order.article_na = Obj("locked");
        order.article_activ = Obj("unlocked", false);
        order.sublevel1_go = Obj("sublevel1");
        order.sublevel2_go = Obj("sublevel2", false);
        var won = Count(order.on_win);
        var first = Count(order.hint1);
        var second = Count(order.hint2);

        // 8 is the right first button: it hides, and the bar shows one of 13 steps, 100 / 13
        // truncated to 7%.
        order.press_btn(8);
        Assert.False(order.buttons[8].activeSelf);
        Assert.Equal("Completed 7%", order.tx_percent.text);
        Assert.Equal("█" + new string('▒', 12), order.tx_percent_progress.text);
        // A wrong button shows every button again and resets progress to 0%.
        order.press_btn(0);
        Assert.DoesNotContain(false, Active(order.buttons));
        Assert.Equal("Completed 0%", order.tx_percent.text);

        foreach (var button in new[] { 8, 4, 9, 2, 1, 5, 0, 10, 6, 7, 11 })
            order.press_btn(button);
        Assert.Equal(0, first());
        // The twelfth button gives 12 of 13 steps, or 92%. It also swaps the locked article for
        // the unlocked one and fires hint1.
        order.press_btn(3);
        Assert.DoesNotContain(true, Active(order.buttons));
        Assert.Equal("Completed 92%", order.tx_percent.text);
        Assert.Equal(new string('█', 12) + "▒", order.tx_percent_progress.text);
        Assert.True(order.article_activ.activeSelf && !order.article_na.activeSelf);
        Assert.Equal(1, first());

        // complete is the thirteenth step: it reaches 100% and fires on_win and hint2 together.
        order.complete();
        Assert.Equal("Completed 100%", order.tx_percent.text);
        Assert.Equal(1, won());
        Assert.Equal(1, second());
        // The switch to sublevel 2 lands between 1.9 and 2.1 seconds after complete.
        Frames(1, 1.9f);
        Assert.False(order.sublevel2_go.activeSelf);
        Frames(1, 0.2f);
        Assert.True(order.sublevel2_go.activeSelf && !order.sublevel1_go.activeSelf);
    }

    [Fact]
    public void Pieces_step_and_jump_into_the_gap_until_the_rows_swap()
    {
        var game = Add<mini_game_lv6_cont>();
        game.points = new Transform[7];
        for (int i = 0; i < 7; i++)
        {
            game.points[i] = Obj("point" + i).transform;
            game.points[i].position = new Vector3(i, 0, 0);
        }
        game.buttons = new Transform[6];
        for (int piece = 1; piece <= 6; piece++)
        {
            game.buttons[piece - 1] = Obj("piece" + piece).transform;
            // Pieces 1 to 3 sit on points 0 to 2 and pieces 4 to 6 on points 4 to 6, leaving point
            // 3 as the gap.
            game.buttons[piece - 1].position = new Vector3(piece < 4 ? piece - 1 : piece, 0, 0);
        }
        var won = Count(game.on_win);
        float[] At() => System.Array.ConvertAll(game.buttons, piece => piece.position.x);

        // Pieces 1 and 6 are neither next to the gap nor one piece away from it, so they stay put.
        game.press_but(1);
        game.press_but(6);
        Assert.Equal(new float[] { 0, 1, 2, 4, 5, 6 }, At());
        // Piece 3 steps into the gap at 3, and piece 4 then jumps over it into the gap left at 2.
        game.press_but(3);
        Assert.Equal(3, At()[2]);
        game.press_but(4);
        Assert.Equal(2, At()[3]);
        // The win is asserted absent before each press, so only the last of these thirteen presses
        // fires it.
        foreach (var piece in "5321456321561")
        {
            Assert.Equal(0, won());
            game.press_but(piece - '0');
        }
        Assert.Equal(1, won());
        Assert.Equal(new float[] { 4, 5, 6, 0, 1, 2 }, At());

        // reset_mg returns each piece to its start point.
        game.reset_mg();
        Assert.Equal(new float[] { 0, 1, 2, 4, 5, 6 }, At());
    }
}
