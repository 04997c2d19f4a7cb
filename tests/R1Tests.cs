/*
 * Plays room R1 from typed commands: clicks on named objects or floor points, aiming, mouse and
 * key presses held over time, and waits. Each step array is one stage of the room's solution;
 * tests chain a prefix of stages with Play and then check single rules through small helpers that
 * read named objects. Every command is asserted to succeed, with the command itself as the failure
 * message, so a misnamed object stops the test at that step. The stages depend on one another's
 * slot layout: shears 0, screwdriver 1, magnet plate 2 and gloves 3 after Shelf, and later items
 * fill the first free slot.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Room R1 (scene 3), played from typed commands as in the example. The parts below, in this order,
// are the session that solves the room.
public class R1Tests
{
    // From the start screen through the intro, skipped with Escape.
    static readonly string[] R1 = { "wait 2", "click ButtonStartText", "wait 4", "key escape", "wait 5" };
    // Shelf: shears in slot 0, screwdriver 1, magnet plate 2; the hook's gloves 3.
    static readonly string[] Shelf = { "click Regal_Mitte", "wait 4", "click Gartenschere(Clone)", "click Akkuschrauber(Clone)", "click Magnetplatte(Clone)", "click Handschuhhaken" };
    /// <summary>
    /// Equips the shears from slot 0, cuts the leaf and then the cable (press and release on each),
    /// and puts the shears back into slot 0; Job14 checks the first four and the next three steps
    /// apart.
    /// </summary>
    static readonly string[] Cable = { "click ItemSlot_0", "aim Blatt_0", "mouse down", "mouse up", "aim Kabel", "mouse down", "mouse up", "click ItemSlot_0" };
    /// <summary>
    /// Equips the screwdriver, which leaves slot 1 empty for the fan's rotor.
    /// </summary>
    static readonly string[] Driver = { "click ItemSlot_1" };
    // With the fan's rotor in slot 1, the screwdriver goes to slot 4.
    static readonly string[] Screws = Turn(2, 3, 4, 5, 8, 9, 10, 11, 13).Concat(new[] { "click ItemSlot_4" }).ToArray();
    /// <summary>
    /// Crafts the gloves from slot 3 with the magnet plate from slot 2, then stores the magnet
    /// gloves from the hook into the freed slot 2.
    /// </summary>
    static readonly string[] Gloves = Craft("click Toolbox", "wait 4", "click ItemSlot_3", "click ItemSlot_2").Concat(new[] { "click ItemSlot_2" }).ToArray();
    /// <summary>
    /// Walks to the fridge's arrow, equips the gloves, holds the arrow 0.7 s to push the fridge and
    /// puts the gloves back; Job17 sees the fridge go from x 13 to 18.25.
    /// </summary>
    static readonly string[] Push = { "click Arrow_Fridge_0", "wait 3", "click ItemSlot_2", "down Arrow_Fridge_0", "wait 0.7", "up Arrow_Fridge_0", "wait 3", "click ItemSlot_2" };
    /// <summary>
    /// From the trampoline a 0.5 s jump with 0.1 s of steering left lands Donny on the fridge.
    /// </summary>
    static readonly string[] OnFridge = { "click Trampolin", "wait 4", "hold space", "wait 0.5", "release space", "wait 0.5", "hold left", "wait 0.1", "release left", "wait 2" };
    /// <summary>
    /// A jump with 0.3 s of steering right lands on the plateau.
    /// </summary>
    static readonly string[] OnPlateau = { "hold space", "wait 0.5", "release space", "wait 0.5", "hold right", "wait 0.3", "release right", "wait 2" };
    /// <summary>
    /// Crafts the rotor screwdriver from the screwdriver in slot 4 and the rotor in slot 1; the
    /// result stays on the hook.
    /// </summary>
    static readonly string[] Rotor = Craft("click Boden 12 0 25", "wait 4", "click Toolbox", "wait 3", "click ItemSlot_4", "click ItemSlot_1");
    /// <summary>
    /// Donny starts to fly on his click because the rotor screwdriver is on the hook, and the
    /// portal then needs about 6 s to load the minigame.
    /// </summary>
    static readonly string[] Leave = { "click Boden 5.24 0 25", "wait 2", "click Donny", "click Portal", "wait 6" };

    static string[] Turn(params int[] screws)
    {
        // Each screw is held 3.1 s, just past the roughly 3 s it takes to come out, as Job15
        // shows.
        return screws.SelectMany(i => new[] { "aim Schraube_" + i + "(Clone)", "mouse down", "wait 3.1", "mouse up" }).ToArray();
    }

    // Walks to the toolbox, puts two inventory items into its slots 1 and 2 and crafts.
    static string[] Craft(params string[] before)
    {
        // Keeps all of before except its last two, which are the two inventory slots; each slot
        // click is followed by a click on toolbox slot 1 or 2, then the craft button and 2.5 s for
        // the crafting. For example Craft("click Toolbox", "wait 4", "click ItemSlot_3", "click
        // ItemSlot_2") gives Toolbox, wait 4, ItemSlot_3, QuadSprite_1, ItemSlot_2, QuadSprite_2,
        // ToolboxButton, wait 2.5.
        return before.Take(before.Length - 2).Concat(new[] { before[before.Length - 2], "click InteractionWidget_ToolboxQuadSprite_1",
            before[before.Length - 1], "click InteractionWidget_ToolboxQuadSprite_2", "click InteractionWidget_ToolboxButton(Clone)", "wait 2.5" }).ToArray();
    }

    static Game Play(params string[][] parts)
    {
        Game game = new Game();
        // Each command's own text is the failure message.
        foreach (string line in parts.SelectMany(p => p)) Assert.True(game.Do(line), line);
        return game;
    }

    static void Do(Game game, params string[] lines) { foreach (string l in lines) Assert.True(game.Do(l), l); }
    static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
    static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
    static string Text(string name) { return Get<Text>(name).text; }
    /// <summary>
    /// Name of the clip last played by the source, or null if none has been played.
    /// </summary>
    static string Sound(string name) { AudioClip c = Get<AudioSource>(name).lastPlayed; return c == null ? null : c.name; }
    /// <summary>
    /// A disabled image or one without a sprite reads as null, which is how empty slots are
    /// recognised.
    /// </summary>
    static string Image(string name) { Image i = Get<Image>(name); return i.enabled && i.sprite != null ? i.sprite.name : null; }
    static int Anim(string p) { return Get<Animator>("Donny").GetInteger(p); }
    /// <summary>
    /// Compares by distance, 0.05 units unless given.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float d = 0.05f) { Assert.True((expected - actual).magnitude < d, expected + " vs " + actual); }

    [Fact]
    public void Job09_TimerMusicAndOneHintAtATime()
    {
        Game game = Play(R1);
        // The timer reads in the given shape and is still in its first minutes just after the
        // intro.
        Assert.Matches(@"^00:0\d:\d$", Text("TextTimer"));
        string before = Text("TextTimer");
        // The music is silent right after the intro and is playing two seconds later.
        Assert.False(Get<AudioSource>("Music").isPlaying);
        Do(game, "wait 2");
        Assert.NotEqual(before, Text("TextTimer"));
        Assert.Contains("sound playing R1_Musik", Game.Show("Music"));
        Do(game, "click Trampolin", "wait 4");
        Assert.StartsWith("Halten Sie die Leertaste", Text("HelpText"));
        // Asked again while the first one fades: dropped, so the text goes at the first one's end.
        Do(game, "click ResetButton", "click Trampolin", "wait 4");
        Assert.True(Get<WalkerMovement>("Player").isOnTrampoline);
        // Donny is on the trampoline, but the hint text is already gone.
        Assert.Equal("", Text("HelpText"));
    }

    [Fact]
    public void Job10_WalkDirectionAndBarrier()
    {
        Game game = Play(R1, new[] { "click Boden 9.5 0 28", "wait 0.3" });
        // Walking to +x and +z gives 1 for both parameters, and walking back gives −1 for both;
        // standing still sets the direction to 0.
        Assert.Equal(1, Anim("walkingDirection"));
        Assert.Equal(1, Anim("walkingToFrontOrBack"));
        Do(game, "wait 1");
        Near(new Vector3(9.5f, 0, 28), At("Player"));
        Assert.Equal(0, Anim("walkingDirection"));
        Assert.Equal("Donny_Schritt", Sound("Donny"));
        Do(game, "click Boden 9 0 25", "wait 0.3");
        Assert.Equal(-1, Anim("walkingDirection"));
        Assert.Equal(-1, Anim("walkingToFrontOrBack"));
        // Behind the shelf: he stops at its edge and steps back out.
        Do(game, "wait 1", "click Boden 4 0 31", "wait 4");
        Vector3 p = At("Player");
        // The target lies behind the shelf; Donny is stopped in front of z 29.5 by more than 0.3
        // and to the right of x 5.5.
        Assert.True(p.z < 29.5f - 0.3f && p.x > 5.5f, p.ToString());
    }

    [Fact]
    public void Job11_UseFurnitureThenLeaveForAnother()
    {
        Game game = Play(R1, new[] { "click Fridge", "wait 4" });
        Near(new Vector3(13, 0, 27), At("Player"));
        Assert.True(Get<Animator>("Fridge").GetBool("isInteracting"));
        Assert.True(Get<Animator>("Donny").GetBool("isInteracting"));
        Assert.Equal("Fridge_Auf", Sound("Fridge"));
        // While the fridge is used, its collider is switched off and a pea pack is spawned.
        Assert.False(Get<MeshCollider>("Cube.010").enabled);
        Assert.NotNull(GameObject.Find("Erbsenpackung(Clone)"));
        // The shelf's items can't be taken before Donny uses the shelf.
        Do(game, "click Gartenschere(Clone)");
        Assert.Null(Image("ItemImage_0"));
        // Choosing other furniture ends the fridge use within 0.1 s, closes it and switches its
        // collider back on.
        Do(game, "click Regal_Mitte", "wait 0.1");
        Assert.False(Get<Animator>("Fridge").GetBool("isInteracting"));
        Assert.Equal("Fridge_Zu", Sound("Fridge"));
        Assert.True(Get<MeshCollider>("Cube.010").enabled);
        Do(game, "wait 4", "click Gartenschere(Clone)");
        Near(new Vector3(4, 0, 29), At("Player"));
        Assert.Equal("Gartenschere", Image("ItemImage_0"));
    }

    [Fact]
    public void Job12_PickUpShelfItemsGlovesAndCarrot()
    {
        Game game = Play(R1, Shelf);
        // The four pickups fill slots 0 to 3 in the order in which they were clicked.
        Assert.Equal(new[] { "Gartenschere", "Akkuschrauber", "Magnetplatte", "Handschuhe" }, Enumerable.Range(0, 4).Select(i => Image("ItemImage_" + i)));
        Assert.Equal("Aufheben", Sound("GhostHook"));
        Assert.Null(GameObject.Find("Handschuhhaken"));
        // A picked item is moved down to y −50 rather than destroyed.
        Assert.Equal(-50, At("Gartenschere(Clone)").y);
        Do(game, "click Karotte");
        // The carrot goes into the next free slot, 4.
        Assert.Equal("Karotte_Item", Image("ItemImage_4"));
        Assert.Equal("Karotte_Aufheben", Sound("Raum"));
    }

    [Fact]
    public void Job13_EquipAndPutBack()
    {
        Game game = Play(R1, Shelf, new[] { "click ItemSlot_0" });
        // Equipping hides the cursor, empties the slot and shows the item on the hook's shadow.
        Assert.False(Cursor.visible);
        Assert.Null(Image("ItemImage_0"));
        Assert.Equal("Gartenschere", Image("GhostHookShadow"));
        Do(game, "aim Kabel");
        Vector3 shadow = At("GhostHookShadow"), cam = At("Kamera"), line = At("Kabel") - cam;
        // The shadow lies on the line from the camera through the aimed object, at its own depth:
        // cam + line · (shadow.z − cam.z) / line.z is that point of the line.
        Near(cam + line * ((shadow.z - cam.z) / line.z), shadow, 0.01f);
        // A click on a filled slot while equipped does nothing; an empty one takes the item back.
        Do(game, "click ItemSlot_1", "click ItemSlot_6");
        Assert.True(Cursor.visible);
        Assert.Equal("Akkuschrauber", Image("ItemImage_1"));
        Assert.Equal("Gartenschere", Image("ItemImage_6"));
        // Once the item is put back the shadow is fully transparent and the cursor shows again.
        Assert.Equal(0, Get<Image>("GhostHookShadow").color.a);
    }

    [Fact]
    public void Job14_ShearsCutLeafCableAndPlant()
    {
        // The leaf is cut, and the cable's cut-out sprite 0 is still hidden.
        Game game = Play(R1, Shelf, Cable.Take(4).ToArray());
        Assert.Null(GameObject.Find("Blatt_0"));
        Assert.Equal("Gartenschere_Schnitt", Sound("Gartenschere(Clone)"));
        Assert.False(Get<SpriteRenderer>("Kabel_ausgeschnitten_0").enabled);
        Do(game, Cable.Skip(4).Take(3).ToArray());
        Assert.True(Get<SpriteRenderer>("Kabel_ausgeschnitten_1").enabled);
        Assert.False(Get<SkinnedMeshRenderer>("Kabel").enabled);
        Assert.Equal("Kabel_Schnitt", Sound("Kabel"));
        // Cutting the cable removes the fan's condition from the room's list.
        Assert.DoesNotContain("Ventilator ausschalten?", Get<R1_GlobalController>("Raum").conditionList);
        Do(game, "wait 1");
        // One second later the fan's sound and animation are slower, and after nine seconds the
        // sound has stopped.
        Assert.True(Get<AudioSource>("Ventilator").pitch < 0.9f);
        Assert.True(Get<Animation>("Ventilator_Main")["Ventilator|Ventilator-Action"].speed < 0.9f);
        Do(game, "wait 8");
        Assert.False(Get<AudioSource>("Ventilator").isPlaying);
        Do(game, "click Topfpflanze");
        // A click on the plant switches its upper collider and a leaf's renderer off.
        Assert.False(Get<BoxCollider>("Topfpflanze_Hoch").enabled);
        Assert.False(Get<MeshRenderer>("Topfpflanze_Blatt_1").enabled);
    }

    [Fact]
    public void Job15_ScrewdriverTurnsScrewsOut()
    {
        // The fan's screw is behind the grid, then refuses while the fan runs.
        Game game = Play(R1, Shelf, Driver, Turn(13));
        // Behind the grid screw 13 gives no hint at all.
        Assert.Equal("", Text("HelpText"));
        Do(game, Turn(8, 9, 10, 11).Concat(Turn(13)).ToArray());
        Assert.False(Get<MeshRenderer>("Grid-Texture").enabled);
        Assert.Equal("Ich muss den Ventilator wohl erst ausschalten", Text("HelpText"));
        // Screw 13 is refused while the fan runs and stays in place.
        Assert.Equal(31.2f, At("Schraube_13(Clone)").z, 3);
        Do(game, "aim Schraube_2(Clone)", "mouse down", "wait 1");
        // While the screwdriver turns, the room plays its hum at pitch 1, and the sound stops when
        // the screw is out.
        Assert.Equal(1f, Get<AudioSource>("Raum").pitch);
        Assert.Equal("Akkuschrauber_Surren", Sound("Raum"));
        Do(game, "wait 2.1", "mouse up");
        Assert.False(Get<AudioSource>("Raum").isPlaying);
        Assert.Equal(-50, At("Schraube_2(Clone)").y);
    }

    [Fact]
    public void Rule_ScrewCountAndEmptyContainers()
    {
        Game game = Play(R1, Shelf, Cable, Driver, Turn(2, 3, 4));
        // Three of the fridge's four screws leave it at y 2.2.
        Assert.Equal(2.2f, At("Fridge").y, 3);
        Assert.False(Get<SpriteRenderer>("Arrow_Fridge_0").enabled);
        Do(game, Turn(5));
        Do(game, "wait 2");
        // The fourth lowers it to the floor within 2 s and shows its arrow at the given offset.
        Assert.Equal(0, At("Fridge").y, 2);
        Assert.True(Get<SpriteRenderer>("Arrow_Fridge_0").enabled && Get<BoxCollider>("Fridge_SubCollider").enabled);
        Near(At("Fridge") + new Vector3(-1.125f, 0.5f, -1), At("Arrow_Fridge_0"));
        Do(game, Turn(8, 9, 10, 11, 13));
        // With the cable cut, the fan's screws remove the fan, and its rotor goes to slot 1, which
        // the equipped screwdriver left empty.
        Assert.False(Get<MeshRenderer>("Ventilator").enabled);
        Assert.False(Get<AudioSource>("Ventilator").isPlaying);
        Assert.Equal("Rotor", Image("ItemImage_1"));
        // The first hob plate, behind a leaf, gives a rotor too; the other plates' screws stay put.
        Do(game, "click ItemSlot_4", "click ItemSlot_0", "aim Blatt_1", "mouse down", "mouse up", "click ItemSlot_0", "click ItemSlot_4");
        Do(game, Turn(14, 15));
        Assert.False(Get<MeshRenderer>("3D_Herdplatte_0").enabled);
        // The hob plate's rotor lands in slot 4.
        Assert.Equal("Rotor", Image("ItemImage_4"));
        Assert.NotEqual(-50, At("Schraube_15(Clone)").y);
    }

    [Fact]
    public void Job16_ToolboxCraftsAndGivesBack()
    {
        Game game = Play(R1, Shelf, new[] { "click Toolbox", "wait 4" });
        // Only toolbox slots 1 and 2 and the button are shown.
        Assert.True(Get<SpriteRenderer>("InteractionWidget_ToolboxQuadSprite_1").enabled);
        Assert.True(Get<SpriteRenderer>("InteractionWidget_ToolboxButton(Clone)").enabled);
        Assert.False(Get<SpriteRenderer>("InteractionWidget_ToolboxQuadSprite_0").enabled);
        // An item can be taken back out of its slot.
        Do(game, "click ItemSlot_1", "click InteractionWidget_ToolboxQuadSprite_1");
        MeshRenderer overlay = Get<R1_ToolboxSpriteScript>("InteractionWidget_ToolboxQuadSprite_1").quadOverlay.GetComponent<MeshRenderer>();
        Assert.True(overlay.enabled && overlay.material.mainTexture.name == "Akkuschrauber");
        // Clicking a filled toolbox slot returns its item to the hook.
        Do(game, "click InteractionWidget_ToolboxQuadSprite_1");
        Assert.Equal("Akkuschrauber", Image("GhostHookShadow"));
        Do(game, "click ItemSlot_1");
        // Skips the walk and crafts the gloves: ItemSlot_3, slot 1, ItemSlot_2, slot 2, then the
        // button.
        Do(game, Gloves.Skip(2).Take(5).ToArray());
        Assert.Equal("Bauen_An", Get<SpriteRenderer>("InteractionWidget_ToolboxButton(Clone)").sprite.name);
        Do(game, "wait 1.9");
        // The result arrives between 1.9 and 2.1 s after the button.
        Assert.Null(Image("GhostHookShadow"));
        Do(game, "wait 0.2");
        Assert.Equal("Magnethandschuhe", Image("GhostHookShadow"));
        Assert.Equal("Bauen_Aus", Get<SpriteRenderer>("InteractionWidget_ToolboxButton(Clone)").sprite.name);
        Assert.DoesNotContain("Magnethandschuhe?", Get<R1_GlobalController>("Raum").conditionList);
    }

    [Fact]
    public void Rule_RecipesEitherOrderAndNone()
    {
        Game game = Play(R1, Shelf, new[] { "click Toolbox", "wait 4" });
        string[] fill = { "click ItemSlot_{0}", "click InteractionWidget_ToolboxQuadSprite_1", "click ItemSlot_{1}", "click InteractionWidget_ToolboxQuadSprite_2" };
        string[] empty = { "click InteractionWidget_ToolboxQuadSprite_1", "click ItemSlot_{0}", "click InteractionWidget_ToolboxQuadSprite_2", "click ItemSlot_{1}" };
        string button = "InteractionWidget_ToolboxButton(Clone)";
        // Each tuple holds the two inventory slots and the expected button sprite: gloves with the
        // screwdriver have no recipe, and gloves with the magnet plate work in either order.
        foreach (var pair in new[] { ("3", "1", "Bauen_Aus"), ("2", "3", "Bauen_An"), ("3", "2", "Bauen_An") })
        {
            Do(game, fill.Select(f => string.Format(f, pair.Item1, pair.Item2)).ToArray());
            Assert.Equal(pair.Item3, Get<SpriteRenderer>(button).sprite.name);
            if (pair.Item3 == "Bauen_Aus")
            {
                // Pressing the button with no recipe gives nothing on the hook.
                Do(game, "click " + button, "wait 2.5");
                Assert.Null(Image("GhostHookShadow"));
            }
            // Takes the two items back out of the toolbox into their slots for the next pair.
            Do(game, empty.Select(f => string.Format(f, pair.Item1, pair.Item2)).ToArray());
        }
        Do(game, fill.Select(f => string.Format(f, "2", "3")).Concat(new[] { "click " + button, "wait 2.5" }).ToArray());
        Assert.Equal("Magnethandschuhe", Image("GhostHookShadow"));
    }

    [Fact]
    public void Job17_PushNeedsGlovesForTheFridge()
    {
        Game game = Play(R1, Shelf, Driver, Turn(2, 3, 4, 5), new[] { "click ItemSlot_1", "click Arrow_Fridge_0", "wait 3" });
        // Clicking the arrow with the screwdriver equipped walks Donny to his pushing spot in
        // front of it.
        Near(new Vector3(11.875f, 0, 26.5f), At("Player"));
        Assert.Equal(new Color(0, 1, 0, 1).ToString(), Get<SpriteRenderer>("Arrow_Fridge_0").color.ToString());
        Do(game, "down Arrow_Fridge_0", "wait 0.3", "up Arrow_Fridge_0", "wait 1");
        Assert.Equal("Den Kühlschrank kann ich ohne Ausrüstung so nicht schieben", Text("HelpText"));
        // Without the gloves a press gives a hint and the fridge stays at x 13.
        Assert.Equal(13, At("Fridge").x, 3);
        Do(game, Gloves);
        Do(game, Push.Take(6).ToArray());
        // During the hold the arrow is green, and afterwards red.
        Assert.Equal(1f, Get<SpriteRenderer>("Arrow_Fridge_0").color.g);
        Do(game, Push.Skip(6).ToArray());
        Assert.Equal(18.25f, At("Fridge").x, 2);
        Assert.Equal(1f, Get<SpriteRenderer>("Arrow_Fridge_0").color.r);
    }

    [Fact]
    public void Rule_ArrowDirectionFromRotation()
    {
        Game game = Play(R1, Shelf, Driver, Turn(2, 3, 4, 5), new[] { "click ItemSlot_4" }, Gloves, new[] { "click Boden 11 0 25", "wait 2", "click Arrow_Fridge_1", "wait 3", "click ItemSlot_2" });
        Do(game, "down Arrow_Fridge_1", "wait 0.3", "up Arrow_Fridge_1", "wait 2");
        // Arrow 1 pushes the fridge the other way, towards smaller x.
        Assert.True(At("Fridge").x < 12.5f);
        // The trampoline's arrows answer to the magnet gloves in hand, wherever Donny is.
        Vector3 t = At("Trampolin");
        Do(game, "down Arrow_Trampolin_2", "wait 0.2", "up Arrow_Trampolin_2", "wait 2");
        // Arrow 2 moves the trampoline along +z only.
        Assert.True(At("Trampolin").z > t.z + 0.3f && At("Trampolin").x == t.x);
        t = At("Trampolin");
        Do(game, "down Arrow_Trampolin_3", "wait 0.4", "up Arrow_Trampolin_3", "wait 2", "down Arrow_Trampolin_1", "wait 0.2", "up Arrow_Trampolin_1", "wait 2");
        Assert.True(At("Trampolin").z < t.z - 0.3f && At("Trampolin").x < t.x - 0.3f);
    }

    [Fact]
    public void Job18_JumpLandAndFollow()
    {
        Game game = Play(R1, new[] { "click Trampolin", "wait 4" });
        // Clicking the trampoline places Donny on it at this point.
        Near(new Vector3(20.1f, 0.1f, 28.2f), At("Player"));
        Do(game, "hold space", "wait 0.5", "release space", "wait 0.5");
        Assert.True(At("Player").y > 4);
        // While Donny jumps the camera follows him, 4.9 above.
        Assert.Equal(At("Player").y + 4.9f, At("Kamera").y, 2);
        Do(game, "wait 2");
        Near(new Vector3(20.1f, 0.1f, 28.2f), At("Player"));
        Do(game, OnPlateau);
        Vector3 p = At("Player");
        Assert.True(p.x > 22 && p.x < 28 && p.y > 2.5f && p.y < 3.3f && Get<WalkerMovement>("Player").GetIsOnFurniture(), p.ToString());
        Do(game, "hold space", "wait 0.5", "release space", "wait 0.3", "hold right", "wait 0.5", "release right", "wait 3");
        // Jumping off the plateau to the right ends on the floor, with gravity off again.
        Assert.Equal(0, At("Player").y);
        Assert.False(Get<Rigidbody>("Player").useGravity);
    }

    [Fact]
    public void Rule_JumpStrengthCap()
    {
        float[] top = new float[3];
        int k = 0;
        foreach (string hold in new[] { "0.1", "0.6", "2" })
        {
            Game game = Play(R1, new[] { "click Trampolin", "wait 4", "hold space", "wait " + hold, "release space" });
            // 90 frames are run after the release and the highest y seen is kept for each hold
            // time.
            for (int i = 0; i < 90; i++) { Host.Frame(); top[k] = System.Math.Max(At("Player").y, top[k]); }
            k++;
        }
        Assert.True(top[0] < 2);
        // The 0.6 s and 2 s holds rise equally high, so the jump strength is capped by 0.6 s. The
        // cap is a launch speed of 11 from y 0.1: 0.1 + 11² / (2 · 9.81) ≈ 6.27.
        Assert.Equal(top[1], top[2], 3);
        Assert.Equal(0.1f + 11 * 11 / (2 * 9.81f), top[2], 0);
    }

    [Fact]
    public void DoneWhen_SolveTheRoomAndReachTheMinigame()
    {
        Game game = Play(R1, Shelf, Cable, Driver, Screws, Gloves, Push, OnFridge);
        // Donny stands on the fridge, at about y 3.11.
        Assert.Equal(3.11f, At("Player").y, 1);
        Assert.True(Get<WalkerMovement>("Player").GetIsOnFurniture());
        Do(game, OnPlateau);
        Do(game, Rotor);
        Assert.Equal("Rotorschrauber", Image("GhostHookShadow"));
        Do(game, Leave.Take(3).ToArray());
        Assert.True(Get<Animator>("Donny").GetBool("isFlying"));
        Assert.Equal("Donny_Rotor", Sound("Donny"));
        Do(game, "click Portal");
        string time = Text("TextTimer");
        Do(game, "wait 2");
        // The timer stops at the portal, and its text is handed to the Ruler as the finish time.
        Assert.Equal(time, Text("TextTimer"));
        Assert.Equal(time, Get<SceneController>("Ruler").GetFinishTime());
        // He rises and shrinks while he flies into the portal.
        Assert.True(At("Player").y > 2 && Get<Transform>("Player").localScale.x < 1.5f);
        Do(game, "wait 5");
        Assert.Null(GameObject.Find("Raum"));
        // About 7 s after the portal click R1 is gone and scene 4, the minigame, is active.
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Rule_PortalNeedsRotorScrewdriverAndFlying()
    {
        // The screwdriver goes to slot 4 so that the rotor screwdriver can be crafted; it stays on
        // the hook at first.
        Game game = Play(R1, Shelf, Cable, Driver, Turn(8, 9, 10, 11, 13), new[] { "click ItemSlot_4" }, Rotor);
        // Without the rotor screwdriver in hand (the hook empty): Donny doesn't fly, the portal does nothing.
        Do(game, "click ItemSlot_7", "click Donny", "click Portal", "wait 1");
        Assert.False(Get<Animator>("Donny").GetBool("isFlying"));
        Assert.Null(Image("GhostHookShadow"));
        // Holding it without flying: the portal does nothing and Donny stays on the floor.
        Do(game, "click ItemSlot_7", "click Portal", "wait 1");
        Assert.Equal(0, At("Player").y);
        Assert.Null(Get<SceneController>("Ruler").GetFinishTime());
        // Flying, then putting the rotor screwdriver away, stops the flight again, as in
        // CoreTests.
        Do(game, "click Donny", "click ItemSlot_7", "click Portal", "wait 1");
        Assert.False(Get<Animator>("Donny").GetBool("isFlying"));
        Assert.Null(Get<SceneController>("Ruler").GetFinishTime());
        // Straight from the toolbox, as the hint says: he flies out and the minigame loads.
        Do(game, "click ItemSlot_7", "click Donny", "click Portal", "wait 1");
        Assert.NotNull(Get<SceneController>("Ruler").GetFinishTime());
        Do(game, "wait 6");
        Assert.Null(GameObject.Find("Raum"));
    }

    [Fact]
    public void Job20_ResetPutsDonnyBack()
    {
        Game game = Play(R1, new[] { "click Trampolin", "wait 4", "click ResetButton", "wait 1" });
        // The reset places Donny at (9, 0, 25), ends his furniture use, and he can walk again.
        Assert.Equal(new Vector3(9, 0, 25), At("Player"));
        Assert.False(Get<Animator>("Donny").GetBool("isInteracting"));
        Assert.False(Get<WalkerMovement>("Player").GetIsOnFurniture());
        Do(game, "click Boden 10 0 25", "wait 1");
        Assert.Equal(new Vector3(10, 0, 25), At("Player"));
    }

    [Fact]
    public void Job21_PeasFallAndKnockCarrotIsPulled()
    {
        Game game = Play(R1, new[] { "click Fridge" });
        while (GameObject.Find("Erbsenpackung(Clone)") == null) Host.Frame();
        Vector3 spawned = At("Erbsenpackung(Clone)");
        Do(game, "wait 0.1");
        // The pea pack stays at its spawn point for its first 0.1 s, then falls to y 0.2 and
        // knocks at a volume scale between 0.5 and 0.7.
        Assert.Equal(spawned, At("Erbsenpackung(Clone)"));
        Do(game, "wait 1");
        Assert.Equal(0.2f, At("Erbsenpackung(Clone)").y, 2);
        Assert.Equal("Erbsen_Klopfen", Sound("Erbsenpackung(Clone)"));
        Assert.InRange(Get<AudioSource>("Erbsenpackung(Clone)").lastVolumeScale, 0.5f, 0.7f);
        Do(game, "click Karotte", "wait 0.3");
        // A click on the carrot pulls it towards Karotte_Ziel; within 3 s it is 0.4 or less away.
        Assert.True(At("Karotte").z < 29);
        Do(game, "wait 3");
        Near(At("Karotte_Ziel"), At("Karotte"), 0.4f);
    }

    [Fact]
    public void Job25_PauseExitAndMainMenu()
    {
        Game game = Play(R1, new[] { "key escape" });
        // Pause stops time, so the timer does not advance during the wait.
        Assert.True(GameObject.Find("PausePanel") != null && Time.timeScale == 0);
        string time = Text("TextTimer");
        Do(game, "wait 1", "click Button_Exit");
        Assert.Equal(time, Text("TextTimer"));
        Assert.NotNull(GameObject.Find("ExitDialog"));
        // Two Escapes close the exit dialog, and one more resumes the game.
        Do(game, "key escape", "key escape");
        Assert.Null(GameObject.Find("ExitDialog"));
        Do(game, "key escape", "wait 1");
        Assert.True(GameObject.Find("PausePanel") == null && Time.timeScale == 1);
        Assert.NotEqual(time, Text("TextTimer"));
        Do(game, "key escape", "click Button_Hauptmenue", "wait 3");
        // The main menu button resets the time scale and loads scene 1.
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Raum"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // The same while R1 still fades in (its scene is not yet the active one).
        Play(R1.Take(4).ToArray(), new[] { "wait 2.3", "key escape", "click Button_Hauptmenue", "wait 3" });
        Assert.Null(GameObject.Find("Raum"));
        Assert.EndsWith("; interactable", Game.Show("ButtonStartText"));
        // Yes in the exit dialog quits the game.
        game = Play(R1, new[] { "key escape", "click Button_Exit", "click Button_Ja" });
        Assert.True(game.Quit);
    }

    [Fact]
    public void Job26_SoundEffectsPauseTogether()
    {
        Game game = Play(R1, new[] { "click Fridge", "wait 4", "key escape", "click Button_TonAus" });
        // All effect sources pause together and play again together.
        Assert.True(Get<AudioSource>("Ventilator").isPaused && Get<AudioSource>("Fridge").isPaused);
        Do(game, "click Button_TonAn");
        Assert.True(Get<AudioSource>("Ventilator").isPlaying && Get<AudioSource>("Fridge").isPlaying);
    }

    [Fact]
    public void Job28_SlotCounterShowsCountPlusOne()
    {
        Game game = Play(R1);
        Assert.False(Get<Text>("ItemSlotText_0").enabled);
        Do(game, "click ItemSlotText_0");
        // The counter is off until clicked, and each click shows its count plus one: 2, then 3;
        // other slots' counters stay off.
        Assert.Contains("text \"2\"", Game.Show("ItemSlotText_0"));
        Do(game, "click ItemSlotText_0");
        Assert.Equal("3", Text("ItemSlotText_0"));
        Assert.False(Get<Text>("ItemSlotText_1").enabled);
    }
}
