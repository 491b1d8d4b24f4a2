/*
 * Drags voltage parts onto sockets and checks what the sockets and their controllers do with the
 * held voltage. A socket set for battery and bolt refuses a cog and takes a battery part only
 * while empty. On taking a part it hides the part, shows its hole, fires on_changes, and gives the
 * part back on click. Voltages are hundredths of a volt, so 130 reads 1.30V. Each controller is
 * wired to on_changes by hand before the drop it has to see.
 */
using UnityEngine;
using Xunit;

public class SocketTests : SceneTest
{
    public SocketTests()
    {
        Add<Camera>("camera");
    }

    static set_voltage_hole Socket(float x)
    {
        var socket = Add<set_voltage_hole>("socket");
        socket.gameObject.AddComponent<BoxCollider2D>();
        socket.transform.position = new Vector3(x, 0, 0);
        socket.compare = "battery";
        socket.compare_two = "bolt";
        socket.battery_hole = Obj("battery_hole", false);
        socket.bolt_hole = Obj("bolt_hole", false);
        socket.battery_txt = Add<TextMesh>("readout");
        return socket;
    }

    static voltage_article Part(int voltage, string compare = "battery")
    {
        var part = Add<voltage_article>("part");
        // Parts start at y = -4, away from every socket, which all sit on y = 0.
        part.transform.position = new Vector3(0, -4, 0);
        part.voltage = voltage;
        part.compare = compare;
        part.voltage_tx = Add<TextMesh>("label");
        return part;
    }

    /// <summary>
    /// Drag moves the mouse from the part's position to the socket's position and releases it
    /// there.
    /// </summary>
    static void Drop(voltage_article part, set_voltage_hole socket) => Drag(part.gameObject, socket.gameObject);

    [Fact]
    public void A_matching_part_is_taken_by_an_empty_socket_and_given_back_on_click()
    {
        var socket = Socket(0);
        var changes = Count(socket.on_changes);
        var part = Part(130);
        var cog = Part(90, "cog");
        var spare = Part(160);
        var used = Count(part.article_use);
        var cog_dropped = Count(cog.article_drop);
        var spare_dropped = Count(spare.article_drop);
        Frames(1);

        // The cog doesn't match the socket, so it fires article_drop and the socket stays empty.
        Drop(cog, socket);
        Assert.Equal(1, cog_dropped());
        Assert.Null(socket.cont_obj);
        // 130 hundredths shows as 1.30V, and the part is held in cont_obj and hidden.
        Drop(part, socket);
        Assert.Equal("1.30V", socket.battery_txt.text);
        Assert.Same(part.gameObject, socket.cont_obj);
        Assert.False(part.gameObject.activeSelf);
        Assert.True(socket.battery_hole.activeSelf);
        Assert.Equal(1, used());
        Assert.Equal(1, changes());
        // A full socket refuses a second matching part, which fires article_drop instead.
        Drop(spare, socket);
        Assert.Equal(1, spare_dropped());
        Assert.Same(part.gameObject, socket.cont_obj);

        // Clicking the socket returns the part, empties the socket, hides the hole and fires
        // on_changes a second time.
        socket.gameObject.SendMessage("OnMouseDown");
        Assert.True(part.gameObject.activeSelf);
        Assert.Null(socket.cont_obj);
        Assert.False(socket.battery_hole.activeSelf);
        Assert.Equal(2, changes());
    }

    [Fact]
    public void Charging_sets_the_held_part_to_420_once_switched_on()
    {
        var socket = Socket(0);
        var charge = Add<charge_cont>();
        charge.go = socket.gameObject;
        socket.on_changes.AddListener(charge.some_change);
        var part = Part(130);
        Frames(1);

        Drop(part, socket);
        Assert.Equal(130, socket.voltage);
        // Once charging is switched on, six seconds of frames bring the held voltage to 420, shown
        // both on the socket and on the part's own label.
        charge.set_on();
        Frames(60);
        Assert.Equal("4.20V", socket.battery_txt.text);
        Assert.Equal("4.20V", part.voltage_tx.text);
    }

    [Fact]
    public void Discharging_sets_a_filled_socket_to_100()
    {
        var socket = Socket(0);
        var discharge = Add<discharge_cont>();
        discharge.go = socket.gameObject;
        socket.on_changes.AddListener(discharge.some_change);
        var part = Part(130);
        Frames(1);

        Drop(part, socket);
        // Two seconds after the drop, the socket and the part both hold 100.
        Frames(20);
        Assert.Equal("1.00V", socket.battery_txt.text);
        Assert.Equal(100, part.voltage);
    }

    [Fact]
    public void The_compensator_gives_both_sockets_the_average()
    {
        var sockets = new[] { Socket(-2), Socket(2) };
        var compensator = Add<compensator_cont>();
        compensator.comp_one = sockets[0].gameObject;
        compensator.comp_two = sockets[1].gameObject;
        var parts = new[] { Part(130), Part(165) };
        Frames(1);

        for (int i = 0; i < 2; i++)
        {
            sockets[i].on_changes.AddListener(compensator.some_changes);
            Drop(parts[i], sockets[i]);
        }
        // 130 + 165 = 295, and half of that, 147.5, lands on 147 in both sockets and both parts.
        Frames(20);
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal("1.47V", sockets[i].battery_txt.text);
            Assert.Equal(147, parts[i].voltage);
        }
    }

    [Fact]
    public void The_processor_sockets_at_160_130_130_end_the_level()
    {
        var main = Main();
        var sockets = new[] { Socket(-2), Socket(0), Socket(2) };
        var processor = Add<proc_cont>();
        processor.proc_1 = sockets[0].gameObject;
        processor.proc_2 = sockets[1].gameObject;
        processor.proc_3 = sockets[2].gameObject;
        var won = Count(processor.win_proc);
        var parts = new[] { Part(160), Part(130), Part(130) };
        Frames(1);

        // Each socket's listener goes on just before its drop. The panel stays hidden until all
        // three sockets hold 160, 130 and 130, in that order.
        for (int i = 0; i < 3; i++)
        {
            Assert.False(main.game_over_panel.activeSelf);
            sockets[i].on_changes.AddListener(processor.some_changes);
            Drop(parts[i], sockets[i]);
        }
        Assert.Equal(1, won());
        Assert.True(main.game_over_panel.activeSelf);
    }

    [Fact]
    public void The_stash_lights_green_on_a_sum_of_100_and_red_on_another()
    {
        var sockets = new[] { Socket(-2), Socket(2) };
        var stash = Add<stash_cont>();
        stash.bt1 = sockets[0].gameObject;
        stash.bt2 = sockets[1].gameObject;
        stash.g_light = Obj("green", false);
        stash.r_light = Obj("red", false);
        stash.screwdriver = Obj("screwdriver", false);
        var hint = Count(stash.hint);
        var parts = new[] { Part(40), Part(60), Part(50) };
        foreach (var socket in sockets)
            socket.on_changes.AddListener(stash.some_change);
        // Frames alone write a part's voltage to its label: 50 reads 0.50V.
        Frames(10);
        Assert.Equal("0.50V", parts[2].voltage_tx.text);

        Drop(parts[0], sockets[0]);
        Assert.Equal("0.40V", sockets[0].battery_txt.text);
        // 40 + 60 = 100 lights green, shows the screwdriver and fires the hint.
        Drop(parts[1], sockets[1]);
        Assert.True(stash.g_light.activeSelf && !stash.r_light.activeSelf);
        Assert.True(stash.screwdriver.activeSelf);
        Assert.Equal(1, hint());

        // Emptying one socket turns both lights off.
        sockets[1].gameObject.SendMessage("OnMouseDown");
        Assert.False(stash.g_light.activeSelf || stash.r_light.activeSelf);
        // 40 + 50 = 90 lights red.
        Drop(parts[2], sockets[1]);
        Assert.True(stash.r_light.activeSelf && !stash.g_light.activeSelf);
        sockets[1].gameObject.SendMessage("OnMouseDown");
        // Restoring a sum of 100 lights green again, but the hint count stays at one.
        Drop(parts[1], sockets[1]);
        Assert.True(stash.g_light.activeSelf);
        Assert.Equal(1, hint());
    }

    [Fact]
    public void The_cogs_turn_once_on_420()
    {
        var socket = Socket(0);
        var cogs = socket.gameObject.AddComponent<cogs_cont>();
        socket.on_changes.AddListener(cogs.some_change);
        var won = Count(cogs.win_st);
        var parts = new[] { Part(130), Part(420) };
        Frames(1);

        // A part at 130 does nothing; a part at 420 turns the cogs and fires win_st.
        Drop(parts[0], socket);
        Assert.Equal(0, won());
        socket.gameObject.SendMessage("OnMouseDown");
        Drop(parts[1], socket);
        Assert.Equal(1, won());
        // Taking the 420 part out and putting it back does not fire win_st again.
        socket.gameObject.SendMessage("OnMouseDown");
        Drop(parts[1], socket);
        Assert.Equal(1, won());
    }
}
