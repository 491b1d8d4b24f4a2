/*
 * Tests the bit puzzle controller by building it with a result text, a current text and five
 * button kits, each with one button object parented to it. The tests then call its gate and shift
 * methods directly between frames. The first test follows a level from the first target to the
 * fifth win. The second test checks each operation on an eight-character bit string.
 */
using UnityEngine;
using Xunit;

public class BitLogicTests : SceneTest
{
    readonly m_controller main;
    readonly controller_logic logic;

    public BitLogicTests()
    {
        main = Main();
        logic = Add<controller_logic>();
        logic.tx_result = Add<TextMesh>("result");
        logic.tx_current = Add<TextMesh>("current");
        logic.buttons_kit = Objs(5, false);
        foreach (var kit in logic.buttons_kit)
            Obj("button", false).transform.SetParent(kit.transform);
    }

    [Fact]
    public void Each_right_series_wins_a_sublevel_running_out_reloads_and_the_fifth_win_ends()
    {
        var won = Count(logic.on_win);
        var first = Count(logic.win1);
        var lost = Count(logic.on_lose);
        // The target is not shown after the first frame and appears only after the second, so the
        // text is checked after each frame.
        Frames(1);
        Assert.Equal(string.Empty, logic.tx_result.text);
        Frames(1);
        Assert.Equal("01010000", logic.tx_result.text);
        Assert.Equal("00000000", logic.tx_current.text);
        Assert.True(logic.buttons_kit[0].activeSelf && logic.buttons_kit[0].transform.GetChild(0).gameObject.activeSelf);

        logic.logic_or("01010000");
        Assert.Equal(1, won());
        Assert.Equal(1, first());
        Assert.False(logic.buttons_kit[0].transform.GetChild(0).gameObject.activeSelf);
        // The two waits total 2.1 seconds. The next target must not appear after 1.9 seconds, only
        // after the extra 0.2.
        Frames(1, 1.9f);
        Assert.Equal("01010000", logic.tx_result.text);
        Frames(1, 0.2f);
        Assert.Equal("00010111", logic.tx_result.text);
        Assert.True(logic.buttons_kit[1].activeSelf);

        // Five wrong moves count no loss and the sixth counts one, hiding the kit's button. After
        // a 2.1-second wait, current is back to zeros and the button shows again.
        for (int i = 0; i < 5; i++)
            logic.logic_or("11111111");
        Assert.Equal(0, lost());
        logic.logic_or("11111111");
        Assert.Equal(1, lost());
        Assert.False(logic.buttons_kit[1].transform.GetChild(0).gameObject.activeSelf);
        Frames(1, 2.1f);
        Assert.Equal("00000000", logic.tx_current.text);
        Assert.True(logic.buttons_kit[1].transform.GetChild(0).gameObject.activeSelf);

        // Kits two to five each take their right value and a 2.1-second wait. The panel stays
        // hidden until the fifth win.
        foreach (var target in new[] { "00010111", "00101000", "00110000", "00010101" })
        {
            Assert.False(main.game_over_panel.activeSelf);
            logic.logic_or(target);
            Frames(1, 2.1f);
        }
        Assert.Equal(5, won());
        Assert.True(main.game_over_panel.activeSelf);
    }

    [Fact]
    public void Shifts_rotate_and_the_gates_combine_bit_by_bit()
    {
        Frames(2);
        // Starting from 00000001, a right shift by 1 wraps the low bit to the top, giving
        // 10000000. A left shift by 2 then wraps it round to 00000010.
        logic.logic_or("00000001");
        logic.shift_right(1);
        Assert.Equal("10000000", logic.tx_current.text);
        logic.shift_left(2);
        Assert.Equal("00000010", logic.tx_current.text);
        logic.logic_xor("00000011");
        Assert.Equal("00000001", logic.tx_current.text);
        logic.logic_and("00000011");
        Assert.Equal("00000001", logic.tx_current.text);
        logic.logic_not();
        Assert.Equal("11111110", logic.tx_current.text);
    }
}
