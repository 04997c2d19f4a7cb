/*
 * Builds small scenes by hand with Host.Build, runs them with Host.Frame and checks the rules of
 * the inventory and ghost hook, of the player's damage and death, and of Donny's flying with the
 * portal. Each test first calls Host.Reset, so objects from an earlier test are gone, and then
 * creates objects with the exact names and tags that the game scripts look up. Objects are created
 * inside Build and inspected after at least one Frame, so that the scripts' start-up has run
 * before any assertion.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The rules of the four classes that the first commit lacked, on objects built here and joined
// as the game joins them.
public class CoreTests
{
    /// <summary>
    /// With a null tag the object keeps its default tag.
    /// </summary>
    static GameObject Make(string name, string tag = null)
    {
        GameObject g = new GameObject(name);
        if (tag != null) g.tag = tag;
        return g;
    }

    /// <summary>
    /// Gives the script its AudioSource and one clip, so that code which plays a sound through it
    /// has something to play.
    /// </summary>
    static R1_AudioScript Audio(GameObject g)
    {
        R1_AudioScript a = g.AddComponent<R1_AudioScript>();
        a.audioSource = g.AddComponent<AudioSource>();
        a.clip = new[] { new AudioClip { name = "clip" } };
        return a;
    }

    // The ghost hook with its shadow, the player and the screwdriver's raycaster that the
    // inventory's and the hook's callers look up.
    static R1_GhostHookScript Hook()
    {
        GameObject hook = Make("GhostHook");
        Audio(hook);
        Make("GhostHookShadow").AddComponent<Image>();
        Make("Player").AddComponent<WalkerMovement>();
        Make("Akkuschrauber_Raycaster").AddComponent<R1_ScrewdriverScript>();
        return hook.AddComponent<R1_GhostHookScript>();
    }

    /// <summary>
    /// The slot image shows the sprite, so its name is what the inventory assertions compare; the
    /// pick-up is marked pickable and tied to the shelf it comes from.
    /// </summary>
    static GameObject Pickable(string name, GameObject shelf, string tag = "Untagged")
    {
        GameObject g = Make(name, tag);
        g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        g.AddComponent<BoxCollider>();
        R1_PickUp p = g.AddComponent<R1_PickUp>();
        p.isPickable = true;
        p.containingContainer = shelf;
        return g;
    }

    [Fact]
    public void InventoryFillsFreeSlotsRefusesWhenFullAndEmptiesIntoTheHook()
    {
        Host.Reset();
        Inventory inventory = null;
        GameObject a = null, b = null, c = null;
        I_ItemSlotController slot0 = null;
        Host.Build(() =>
        {
            Hook();
            GameObject canvas = Make("Canvas");
            inventory = canvas.AddComponent<Inventory>();
            // Only two slots, so the third pick-up below has no room and Karotte stays out.
            inventory.items = new Item[2];
            inventory.itemImages = new[] { Make("Slot_0").AddComponent<Image>(), Make("Slot_1").AddComponent<Image>() };
            slot0 = Make("Slot_0_Button").AddComponent<I_ItemSlotController>();
            GameObject shelf = Make("Regal");
            // The shelf starts with an empty container array.
            shelf.AddComponent<R1_3D_ContainerScript>().container = new GameObject[0];
            a = Pickable("Gartenschere", shelf);
            b = Pickable("Akkuschrauber", shelf);
            c = Pickable("Karotte", shelf);
        });
        Host.Frame();
        // After the first frame, with nothing collected yet, slot 0's image is off.
        Assert.False(inventory.itemImages[0].enabled);

        // Picked in order: a fills slot 0, b fills slot 1, and c finds no free slot.
        foreach (GameObject g in new[] { a, b, c }) g.GetComponent<R1_PickUp>().PickItUp(new PointerEventData());
        Assert.Equal("Gartenschere", inventory.itemImages[0].sprite.name);
        Assert.True(inventory.itemImages[1].enabled);
        Assert.Equal(b, inventory.items[1].itemGameObject);
        Assert.DoesNotContain(inventory.items, i => i.itemGameObject == c);

        // A filled slot refuses another item.
        Item extra = ScriptableObject.CreateInstance<Item>();
        extra.itemGameObject = c;
        // Slot 1 is taken by b, so the added item is refused and b stays.
        inventory.AddItem(extra, false, 1);
        Assert.Equal(b, inventory.items[1].itemGameObject);

        // Slot 0 empties into the hook, and back again.
        slot0.ClickOnItemSlot(new PointerEventData());
        Assert.False(inventory.CheckSlot(0));
        Assert.False(inventory.itemImages[0].enabled);
        Assert.Equal(a, GameObject.Find("GhostHook").GetComponent<R1_GhostHookScript>().item.itemGameObject);
        // PopItem on the emptied slot gives null.
        Assert.Null(inventory.PopItem(0));
        slot0.ClickOnItemSlot(new PointerEventData());
        Assert.True(inventory.CheckSlot(0));
        Assert.Equal("Gartenschere", inventory.itemImages[0].sprite.name);
    }

    /// <summary>
    /// A 1 by 1 Collider2D at height 20; at x 50 it overlaps the player placed at (50, 20, 0),
    /// because the centres are less than one unit apart.
    /// </summary>
    static GameObject Hit(string name, float x, string tag = "Untagged")
    {
        GameObject g = Make(name, tag);
        g.transform.position = new Vector3(x, 20, 0);
        g.AddComponent<Collider2D>();
        return g;
    }

    [Fact]
    public void PlayerLosesTenAHitUnlessUnbreakableAndDiesOnceIntoOneReload()
    {
        Host.Reset();
        PlayerController player = null;
        SceneController ruler = null;
        Host.Build(() =>
        {
            ruler = Make("Ruler").AddComponent<SceneController>();
            Make("FadeImage").AddComponent<Image>().color = new Color(0, 0, 0, 0);
            GameObject end = Make("EndText");
            end.AddComponent<Text>();
            end.AddComponent<M1_TextController>();
            GameObject p = Make("Player", "Player");
            p.transform.position = new Vector3(50, 20, 0);
            p.AddComponent<Collider2D>();
            player = p.AddComponent<PlayerController>();
            player.bolt = Host.Prefab("Bolt");
        });
        // Starting from 1 try, the single reload after the death below is seen as 2.
        ruler.m1TryOuts = 1;
        // Start of the scene controller would otherwise load the start screen and replace this
        // scene.
        ruler.enabled = false; // keeps its Start from loading the start screen

        GameObject shot = Hit("Shot", 50);
        Hit("Bolt", 50, "BoltPlayer");
        // An enemy flown into costs ten too, but only the player's bolts bring it down.
        Hit("Santa", 50).AddComponent<M1_SantaController>().enabled = false;
        Host.Frame();
        Host.Frame();
        // Shot and Santa cost ten each; the bolt tagged BoltPlayer costs nothing, so two hits of
        // ten give 60.
        Assert.Equal(60, player.lifePoints);
        // The shot is destroyed on the hit, while the player's bolt and Santa stay.
        Assert.True(shot == null);
        Assert.NotNull(GameObject.Find("Bolt"));
        Assert.NotNull(GameObject.Find("Santa"));

        player.SetUnbreakable(true);
        Hit("Comet", 50);
        Host.Frame();
        Assert.Equal(60, player.lifePoints);
        Assert.NotNull(GameObject.Find("Comet"));

        player.SetUnbreakable(false);
        // Two shots hit in the same frame: 10 − 10 − 10 = −10, yet the death is handled only once,
        // so one reload raises the tries from 1 to 2 and not to 3.
        player.lifePoints = 10;
        Hit("Shot_1", 50);
        Hit("Shot_2", 50);
        Host.Frame();
        Assert.True(player.dead);
        Assert.Equal(-10, player.lifePoints);
        Assert.Equal("Hugh Mans win", GameObject.Find("EndText").GetComponent<Text>().text);
        Host.Run(10);
        Assert.Equal(2, ruler.m1TryOuts);
    }

    [Fact]
    public void DonnyFliesOnlyWithTheRotorScrewdriverAndLandsWhenItIsTakenOff()
    {
        Host.Reset();
        R1_GhostHookScript hook = null;
        WalkerAnimatorScript donny = null;
        R1_PortalScript portal = null;
        Host.Build(() =>
        {
            hook = Hook();
            GameObject d = Make("Donny");
            d.transform.SetParent(GameObject.Find("Player").transform);
            d.AddComponent<Animator>();
            Audio(d);
            donny = d.AddComponent<WalkerAnimatorScript>();
            portal = Make("Portal").AddComponent<R1_PortalScript>();
        });
        // Builds an item whose object has the given tag as its name and its tag, and puts it on
        // the hook, since the tag decides what Donny and the portal accept.
        Item Equip(string tag)
        {
            Item item = ScriptableObject.CreateInstance<Item>();
            item.itemGameObject = Make(tag, tag);
            item.itemGameObject.AddComponent<SpriteRenderer>();
            item.itemGameObject.AddComponent<BoxCollider>();
            item.itemGameObject.AddComponent<R1_PickUp>();
            hook.AddItem(item);
            return item;
        }

        // With nothing on the hook a click on Donny does not make him fly.
        donny.OnClick(new PointerEventData());
        Assert.False(donny.GetIsFlying());

        Equip("R1_Akkuschrauber");
        donny.OnClick(new PointerEventData());
        Assert.False(donny.GetIsFlying());
        Assert.False(portal.CheckConditions(true));
        // Taking the screwdriver off leaves the hook empty for the next item.
        hook.PopItem();

        Equip("R1_Rotorschrauber");
        // Holding the rotor screwdriver is not enough for the portal; Donny must fly too.
        Assert.False(portal.CheckConditions(true));
        donny.OnClick(new PointerEventData());
        Assert.True(donny.GetIsFlying());
        Assert.True(donny.GetComponent<Animator>().GetBool("isFlying"));
        Assert.True(donny.GetComponent<AudioSource>().isPlaying);
        Assert.True(portal.CheckConditions(true));

        // Taking the rotor screwdriver off lands Donny at once and stops his flying sound.
        hook.PopItem();
        Assert.False(donny.GetIsFlying());
        Assert.False(donny.GetComponent<AudioSource>().isPlaying);
    }
}
