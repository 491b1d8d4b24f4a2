/*
 * Drives a server_connect terminal through a whole session inside a test scene. Moving the
 * parent's transform starts or clears the connection text. Five bit answers are then entered
 * through the same press and set calls a player would use, and the test checks hints, the hex
 * panel, the final screen and the parent animator state.
 */
using UnityEngine;
using Xunit;

public class TerminalTests : SceneTest
{
    [Fact]
    public void Five_answers_connect_stage_by_stage_and_end_on_the_code()
    {
        var parent = Add<Animator>("terminal");
        var screen = Add<TextMesh>("screen");
        var term = screen.gameObject.AddComponent<server_connect>();
        term.my_parent = parent.transform;
        term.disp_input = Add<TextMesh>("input");
        term.disp_cursor = Add<TextMesh>("cursor");
        term.hex = Obj("hex", false);
        term.hex_btn = Obj("hex_btn", false);
        term.error_text = Add<TextMesh>("error").gameObject;
        // Each entry is read later as a call that returns how often that hint fired, so the checks
        // in the loop can see which hints have fired.
        var hints = new[] { Count(term.hint1), Count(term.hint2), Count(term.hint3), Count(term.hint4), Count(term.hint5) };
        var complete = Count(term.on_complette);

        // The screen stays empty while the parent sits at the origin, fills while it is at y = 1,
        // and empties again one step after returning.
        Frames(20, 0.06f);
        Assert.Equal(string.Empty, screen.text);
        parent.transform.position = new Vector3(0, 1, 0);
        Frames(10, 0.06f);
        Assert.Equal("Connecting", screen.text);
        parent.transform.position = new Vector3(0, 0, 0);
        Frames(1, 0.06f);
        Assert.Equal(string.Empty, screen.text);
        parent.transform.position = new Vector3(0, 1, 0);
        Frames(100, 0.06f);
        Assert.StartsWith("Connecting...", screen.text);
        Assert.Equal("00000000", term.disp_input.text);

        // The first answer is typed with a slip at bit 2, mended after the cursor wraps.
        var answers = new[] { "00111010000", "01011001", "00010111", "00010010", "01111001" };
        for (int stage = 0; stage < 5; stage++)
        {
            // The hex button should be active only before the fifth answer.
            Assert.Equal(stage == 4, term.hex_btn.activeSelf);
            term.press_ok();
            if (stage == 4)
            {
                term.press_hex();
                Assert.True(term.hex.activeSelf);
            }
            foreach (var bit in answers[stage])
            {
                if (bit == '1') term.set_one();
                else term.set_zero();
            }
            for (int hint = 0; hint < 5; hint++)
                Assert.Equal(hint <= stage ? 1 : 0, hints[hint]());
            Frames(100, 0.06f);
        }
        // After the last answer the screen shows firmware text, the hex button is gone and the
        // error text holds the asserted code.
        Assert.StartsWith("Firmware", screen.text);
        Assert.False(term.hex_btn.activeSelf);
        Assert.Equal("B43A", term.error_text.GetComponent<TextMesh>().text);
        Assert.Equal(1, complete());
        Assert.Null(parent.state);
        // The parent state stays null until one more OK press after completion.
        term.press_ok();
        Assert.Equal("stop", parent.state);
    }
}
