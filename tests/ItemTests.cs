/*
 * Tests the item, receiver, button and switch scripts by building small scenes and sending the
 * mouse messages that input would. A key item is dragged to a wrong receiver and then a right one.
 * This checks when a receiver switches its shown and hidden objects and when the item runs out.
 * The other tests press a clickable receiver, a button that switches only once and a switch, then
 * check the objects and events each changes.
 */
using UnityEngine;
using Xunit;

public class ItemTests : SceneTest
{
    /// <summary>
    /// Builds a receiver at the given x with a box collider, matching items by compare. It gets one
    /// object to show and one to hide, so a test can see whether it reacted.
    /// </summary>
    static receiver Receiver(string compare, float x)
    {
        var target = Add<receiver>(compare + "_receiver");
        target.gameObject.AddComponent<BoxCollider2D>();
        target.transform.position = new Vector3(x, 0, 0);
        target.compare = compare;
        target.enable_objects = new[] { Obj(compare + "_shown", false) };
        target.disable_objects = new[] { Obj(compare + "_hidden") };
        return target;
    }

    [Fact]
    public void An_item_on_its_receiver_switches_objects_until_its_uses_run_out()
    {
        Add<Camera>("camera");
        var door = Receiver("key", 0);
        // The receivers are 2 units apart and each box is 1 unit wide, so their colliders do not
        // overlap.
        var slot = Receiver("coin", 2);
        var item = Add<article>("key");
        // The item starts 4 units below the door, clear of both receivers' boxes.
        item.transform.position = new Vector3(0, -4, 0);
        item.compare = "key";
        // With two uses, the item must stay active after the first use on the door and be inactive
        // after the second.
        item.use_count = 2;
        var arrived = Count(door.on_article);
        var used = Count(item.article_use);
        var dropped = Count(item.article_drop);
        Frames(1);

        // Dropping on a receiver whose compare differs counts as a drop and leaves that receiver's
        // objects as they were.
        Drag(item.gameObject, slot.gameObject);
        Assert.Equal(1, dropped());
        Assert.False(slot.enable_objects[0].activeSelf);
        Assert.True(slot.disable_objects[0].activeSelf);

        Drag(item.gameObject, door.gameObject);
        Assert.True(door.enable_objects[0].activeSelf);
        Assert.False(door.disable_objects[0].activeSelf);
        Assert.Equal(1, arrived());
        Assert.Equal(1, used());
        Assert.True(item.gameObject.activeSelf);
        // The second use on the door uses up the item. The drop count stays at 1, so a use is
        // never counted as a drop.
        Drag(item.gameObject, door.gameObject);
        Assert.Equal(2, used());
        Assert.False(item.gameObject.activeSelf);
        Assert.Equal(1, dropped());
    }

    [Fact]
    public void A_clickable_receiver_shows_its_cap_while_pressed()
    {
        // No collider or frame is needed: SendMessage calls OnMouseDown and OnMouseUp on each
        // MonoBehaviour of the object directly.
        var target = Add<receiver>();
        target.clickable = true;
        target.clicked_cap = Obj("cap", false);
        var pressed = Count(target.on_press);

        target.gameObject.SendMessage("OnMouseDown");
        Assert.True(target.clicked_cap.activeSelf);
        Assert.Equal(1, pressed());
        target.gameObject.SendMessage("OnMouseUp");
        Assert.False(target.clicked_cap.activeSelf);
    }

    [Fact]
    public void A_button_switches_objects_and_animations_once_and_fires_on_down_each_press()
    {
        var button = Add<button_enabler>("button");
        button.enabling_objects = new[] { Obj("shown", false) };
        button.disabling_objects = new[] { Obj("hidden") };
        var door = Add<Animator>("door");
        button.start_anims_tag_start = new[] { door.gameObject };
        button.anim_tag = "open";
        // disable_repeat limits the switching to the first press. scaling_on_press grows the
        // button to 1.2 on press and returns it to 1 on release.
        button.disable_repeat = true;
        button.scaling_on_press = true;
        var once = Count(button.on_down_once);
        var down = Count(button.on_down);
        Frames(1);

        button.gameObject.SendMessage("OnMouseDown");
        Assert.True(button.enabling_objects[0].activeSelf);
        Assert.False(button.disabling_objects[0].activeSelf);
        Assert.Equal("open", door.state);
        Assert.Equal(1.2f, button.transform.localScale.x, 3);
        button.gameObject.SendMessage("OnMouseUp");
        Assert.Equal(1f, button.transform.localScale.x, 3);

        // The shown object is hidden again by hand, so the second click can prove it is not
        // re-enabled. Meanwhile on_down fires on both presses and on_down_once only on the first.
        button.enabling_objects[0].SetActive(false);
        Click(button.gameObject);
        Assert.False(button.enabling_objects[0].activeSelf);
        Assert.Equal(1, once());
        Assert.Equal(2, down());
    }

    [Fact]
    public void A_switch_fires_on_click_and_toggles_its_cap()
    {
        var toggle = Add<btn_switch>();
        toggle.switch_cap = Obj("cap");
        var clicked = Count(toggle.on_click);
        Frames(1);
        Assert.False(toggle.switch_cap.activeSelf);

        // Each press flips the cap from its state after the first frame: hidden, then shown, then
        // hidden. on_click fires each time.
        toggle.gameObject.SendMessage("OnMouseDown");
        Assert.True(toggle.switch_cap.activeSelf);
        toggle.gameObject.SendMessage("OnMouseDown");
        Assert.False(toggle.switch_cap.activeSelf);
        Assert.Equal(2, clicked());
    }
}
