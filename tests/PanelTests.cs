/*
 * Drives four control panels by calling their handlers directly and counting their events: a bit
 * register set by select and invert, a brute-force table that needs power and a cable, three dials
 * that open a lock, and a four-digit keypad. The powered panels are first checked to ignore input
 * before power-on. Each success is then checked to fire its event once.
 */
using UnityEngine;
using Xunit;

public class PanelTests : SceneTest
{
    [Fact]
    public void Bits_set_to_163_after_power_on_fire_the_code_once()
    {
        var code = Add<bit_code>();
        code.bit_data = Objs(8, false);
        code.bit_sel = Objs(8, false);
        var right = Count(code.on_code_true);

        // Before power_on, both handlers leave every bit off.
        code.inv_bits();
        code.clk_bits();
        Assert.DoesNotContain(true, Active(code.bit_data));
        code.power_on();
        Assert.True(code.bit_sel[0].activeSelf);

        // c moves the selection on, i inverts the selected bit: bits 0, 1, 5 and 7, then 7 off and on.
        foreach (var step in "iciccccicciii")
        {
            if (step == 'c') code.clk_bits();
            else code.inv_bits();
        }
        // Reading bit i as worth 2 to the power i, bits 0, 1, 5 and 7 give 1 + 2 + 32 + 128 = 163.
        // Reaching that value a second time by toggling bit 7 does not fire the code again.
        Assert.Equal(new[] { true, true, false, false, false, true, false, true }, Active(code.bit_data));
        Assert.Equal(1, right());
        // Clocking past bit 7 wraps the selection back to bit 0.
        code.clk_bits();
        Assert.True(code.bit_sel[0].activeSelf);
    }

    [Fact]
    public void Brute_force_needs_the_cable_and_power_then_settles_on_5197()
    {
        var brute = Add<brute_controller>();
        var table = Add<TextMesh>("table");
        brute.table = table.gameObject;
        var started = Count(brute.on_brute);
        var stopped = Count(brute.on_stop_brute);
        Frames(1);

        // After this first press the table reads off, so the cable and the brute_on that follow
        // start nothing.
        brute.power_press();
        brute.cable_connect();
        brute.brute_on();
        Assert.Equal("off", table.text);
        Assert.Equal(0, started());

        brute.power_press();
        Assert.Equal("on", table.text);
        // A second brute_on while the run is going does not start another one.
        brute.brute_on();
        brute.brute_on();
        Assert.Equal(1, started());
        // After 7.5 seconds the table shows 519 and is still running. By 8.5 seconds (17
        // half-second frames) it has settled on 5197 and fired the stop event once.
        Frames(15, 0.5f);
        Assert.StartsWith("519", table.text);
        Assert.Equal(0, stopped());
        Frames(2, 0.5f);
        Assert.Equal("5197", table.text);
        Assert.Equal(1, stopped());
    }

    [Fact]
    public void Dials_at_4_0_2_open_the_lock_once_and_the_pad_then_ignores_clicks()
    {
        var sim = Add<sim_controller>();
        var dials = new[] { Add<SpriteRenderer>("sim1"), Add<SpriteRenderer>("sim2"), Add<SpriteRenderer>("sim3") };
        sim.sim_1 = dials[0].gameObject;
        sim.sim_2 = dials[1].gameObject;
        sim.sim_3 = dials[2].gameObject;
        var sprites = new Sprite[3][];
        for (int i = 0; i < 3; i++)
            sprites[i] = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        sim.sim_1_sprite = sprites[0];
        sim.sim_2_sprite = sprites[1];
        sim.sim_3_sprite = sprites[2];
        var door = Add<Animator>("door");
        sim.start_anim = door.gameObject;
        var opened = Count(sim.on_open);

        // Each click steps a dial's sprite, wrapping after five: five clicks bring sim_2 back to
        // index 0, and four put sim_1 at 4.
        for (int i = 0; i < 5; i++)
            sim.sim_2_click();
        for (int i = 0; i < 4; i++)
            sim.sim_1_click();
        // With sim_3 at 1 the lock stays shut. The second click puts it at 2, and the 4, 0, 2
        // combination plays the door's start state and fires on_open once.
        sim.sim_3_click();
        Assert.Equal(0, opened());
        sim.sim_3_click();
        Assert.Same(sprites[0][4], dials[0].sprite);
        Assert.Same(sprites[1][0], dials[1].sprite);
        Assert.Same(sprites[2][2], dials[2].sprite);
        Assert.Equal("start", door.state);
        Assert.Equal(1, opened());

        // Once the lock is open, clicks no longer turn the dials.
        sim.sim_2_click();
        Assert.Same(sprites[1][0], dials[1].sprite);
        Assert.Equal(1, opened());
    }

    [Fact]
    public void The_keypad_checks_four_digits_a_second_after_the_last_and_clears()
    {
        var main = Main();
        var pad = Add<panel_controller>();
        var display = Add<TextMesh>("display");
        pad.display_text = display.gameObject;
        pad.right_code = "1234";
        pad.end_level = true;
        var right = Count(pad.on_code_true);
        var wrong = Count(pad.on_code_false);
        Frames(1);

        // A digit pressed before power_on leaves the display blank.
        pad.set_numb_1();
        Assert.Equal(string.Empty, display.text);
        pad.power_on();
        Assert.Equal("----", display.text);
        pad.set_numb_1();
        Assert.Equal("1---", display.text);
        pad.set_numb_2();
        Assert.Equal("12--", display.text);
        pad.set_numb_3();
        // After the fourth digit the check waits about a second. At 1.1 seconds the wrong code has
        // fired on_code_false, and the display is back to dashes.
        pad.set_numb_5();
        Assert.Equal("1235", display.text);
        Frames(1, 1.1f);
        Assert.Equal(1, wrong());
        Assert.Equal("----", display.text);

        pad.set_numb_1();
        pad.set_numb_2();
        pad.set_numb_3();
        pad.set_numb_4();
        // At 0.9 seconds it is too early. By 1.1 seconds the right code fires once, and because
        // end_level is set, the level-complete panel shows.
        Frames(1, 0.9f);
        Assert.Equal(0, right());
        Frames(1, 0.2f);
        Assert.Equal(1, right());
        Assert.Equal(1, wrong());
        Assert.True(main.game_over_panel.activeSelf);
        Assert.Equal("----", display.text);
    }
}
