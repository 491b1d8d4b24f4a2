/*
 * Tests the level-wide scripts: the end-of-level event, hint removal, the level 3 skip, text
 * localisation, camera sizing, the tilt-driven fuse and the consent plugin. Each test builds only
 * the objects its script reads and runs frames so Start and Update happen. It then calls the
 * script's methods or changes input and checks the outcome.
 */
using System.Globalization;
using TMPro;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void An_animation_event_through_finish_ends_the_level()
    {
        var main = Main();
        var end = Add<anim_event>();
        end.on_event.AddListener(Add<finish>().onevent);
        Frames(1);

        // A second event leaves the panel shown, as game_over only activates it.
        end.onevent();
        Assert.True(main.game_over_panel.activeSelf);
        end.onevent();
        Assert.True(main.game_over_panel.activeSelf);
    }

    [Fact]
    public void Deleting_a_hint_destroys_that_hint_only()
    {
        var main = Main();
        main.hints = new[] { Obj("hint0"), Obj("hint1") };
        var sender = Add<hint_sender>();
        Frames(1);

        // Destroy takes effect at the end of a frame, so the hint is checked after one. The
        // destroyed hint then compares equal to null through the engine's == operator.
        sender.delete_hint(1);
        Frames(1);
        Assert.True(main.hints[1] == null);
        Assert.Null(GameObject.Find("hint1"));
        Assert.Same(main.hints[0], GameObject.Find("hint0"));
        // The same index now holds a destroyed object, which Destroy ignores, so hint 0 survives.
        sender.delete_hint(1);
        Frames(1);
        Assert.True(main.hints[0] != null);
    }

    [Fact]
    public void Skipping_level_3_lights_every_light_and_wins()
    {
        var main = Main();
        main.minigame_lvl3 = Add<minigame>("lights");
        main.minigame_lvl3.lights = Objs(24);
        foreach (var light in main.minigame_lvl3.lights)
            light.AddComponent<SpriteRenderer>().enabled = false;
        var won = Count(main.minigame_lvl3.on_win);
        var skip = Add<skip_lvl3>();
        Frames(1);

        // Skipping must light all 24 lights and raise on_win exactly once.
        skip.skip_lvl();
        foreach (var light in main.minigame_lvl3.lights)
            Assert.True(light.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(1, won());
    }

    [Theory]
    [InlineData("ru-RU", true)]
    [InlineData("uk-UA", true)]
    [InlineData("be-BY", true)]
    [InlineData("en-US", false)]
    public void Russian_Ukrainian_and_Belarusian_get_the_localised_text(string culture, bool localised)
    {
        // Application.systemLanguage reads CurrentUICulture, so the culture is set for this case
        // and restored in finally for the tests that follow.
        var ui_culture = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            var mesh = Add<TextMesh>("title");
            mesh.text = "Level";
            // Each localisation script carries the replacement text. Only the Russian, Ukrainian
            // and Belarusian cultures should swap it in for the English text.
            mesh.gameObject.AddComponent<text_localisation>().loc_text = "Уровень";
            var pro = Add<TextMeshPro>("title_pro");
            pro.text = "Level";
            pro.gameObject.AddComponent<text_pro_localizations>().loc_text = "Уровень";
            Frames(1);

            Assert.Equal(localised ? "Уровень" : "Level", mesh.text);
            Assert.Equal(localised ? "Уровень" : "Level", pro.text);
        }
        finally
        {
            CultureInfo.CurrentUICulture = ui_culture;
        }
    }

    [Theory]
    [InlineData(0.5f, 6f)]
    [InlineData(0.6f, 5f)]
    public void Screens_narrower_than_0_57_widen_the_view(float aspect, float size)
    {
        var cam = Add<Camera>("camera");
        cam.aspect = aspect;
        cam.orthographicSize = 5;
        cam.gameObject.AddComponent<cam_script>();
        Frames(1);
        Assert.Equal(size, cam.orthographicSize, 3);
    }

    [Fact]
    public void Tilting_moves_the_fuse_a_step_each_way_and_turning_up_fires()
    {
        var tilt = Add<turn_scr>();
        tilt.fuse = Obj("fuse").transform;
        tilt.fuse.position = new Vector3(1, 2, 0);
        tilt.colis_snd = Add<AudioSource>("clink");
        var turned = Count(tilt.on_turn);
        // The first frame already raises on_turn once, before any tilt is set.
        Frames(1);
        Assert.Equal(1, turned());

        // A tilt of 0.5 on x moves the fuse one step, from 1 to 1.15, and plays the clink.
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Frames(1);
        Assert.Equal(1.15f, tilt.fuse.position.x, 3);
        Assert.True(tilt.colis_snd.isPlaying);
        // A fresh sound source shows whether another clink plays. Holding the same tilt for
        // another frame plays none.
        var again = tilt.colis_snd = Add<AudioSource>("clink_again");
        Frames(1);
        Assert.False(again.isPlaying);

        // Tilting back to -0.5 steps the fuse to 0.85 and clinks again. Its y stays 2, while 0.9
        // on y raises on_turn a second time.
        Input.acceleration = new Vector3(-0.5f, 0.9f, 0);
        Frames(1);
        Assert.Equal(0.85f, tilt.fuse.position.x, 3);
        Assert.Equal(2f, tilt.fuse.position.y, 3);
        Assert.True(again.isPlaying);
        Assert.Equal(2, turned());
    }

    [Fact]
    public void The_consent_plugin_is_asked_on_Android_only()
    {
        var consent = Add<gdpr>();
        consent.tx_m = Add<TextMesh>("status");
        Main();
        Frames(1);
        // Off Android there is no status to read, so rk writes the failure text.
        consent.rk();
        Assert.Equal("can't get status", consent.tx_m.text);

        // Engine.Clear empties the scene, so a new main controller starts with Android set. The
        // platform must be set first, since making a Java object off Android throws.
        Engine.Clear();
        Application.platform = RuntimePlatform.Android;
        // Get keeps the object it makes under the field name, so later gets of gdpr_exmplr return
        // this same object, whose calls are checked.
        var plugin = gdpr_activity.activityObj.Get<AndroidJavaObject>("gdpr_exmplr");
        Main();
        Frames(1);
        Assert.Equal(new[] { "gdpr" }, plugin.calls);
        plugin.Answer("get_status", 2);
        try
        {
            consent.rk();
            Assert.Equal("status is: 2", consent.tx_m.text);
        }
        finally
        {
            // The answer is put back to 0 because the object is reached through the static
            // activityObj and outlives this test.
            plugin.Answer("get_status", 0);
        }
    }
}
