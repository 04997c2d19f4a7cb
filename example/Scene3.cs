/*
 * Builds room R1 of scene 3 in one pass. It makes the camera, the floor and Donny, then the
 * prefabs kept outside the scene (push arrow, inventory items, peas, screws), and the furniture
 * from left to right. After that come the canvas with its inventory slots, the pause menu and the
 * sound objects, and last R1_GlobalController, which receives the pickable prefabs and the screw
 * spots. Components are linked through fields, while clicks go through Game.Wire strings, so
 * renaming an object or handler means renaming it in its wiring too. The R1 helpers below repeat
 * the common setups.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

// Scene 3, room R1. The camera at z 10 looks along +z; the floor's top is y 0; the back wall is near
// z 31. Left to right: potted plant with the gloves hook, middle shelf with the carrot, toolbox under
// the fan and the cable, the fridge screwed to the wall (it falls to the floor), the trampoline, the
// plateau with the hob plates. The portal is up in the ceiling.
public static partial class Scenes
{
    static void Scene3()
    {
        // Tagged MainCamera so that Camera.main returns it; x 15 is the middle of the floor, which
        // at width 40 around x 15 spans x -5 to 35.
        GameObject cam = Build.Make("Kamera", new Vector3(15, 5, 10), tag: "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<R1_CamController>();

        GameObject floor = Build.Make("Boden", new Vector3(15, -0.5f, 27), tag: "R1_Boden");
        // Centre y -0.5 and height 1 put the floor between y -1 and 0, so its top is at y 0; depth
        // 30 around z 27 covers z 12 to 42.
        R1Box(floor, new Vector3(40, 1, 30), Vector3.zero, false);
        // WalkerMovement sits on Player, not on the floor that is clicked, so the handler string
        // names Player before the colon, as the pause buttons later name Canvas_Pause and SFX.
        Game.Wire("Boden", click: "Player:WalkerMovement.OnGroundClick");

        // Donny: 2 units tall; his solid box stands on the floor; he moves by script, not by physics.
        GameObject player = Build.Make("Player", new Vector3(9, 0, 25), tag: "R1_Player");
        player.transform.localScale = new Vector3(2, 2, 2);
        player.AddComponent<WalkerMovement>().speed = 4;
        // No gravity and every axis frozen, so the physics step never moves Donny; the rigidbody
        // still lets his collider take part in contacts and triggers, which in Unity need a
        // rigidbody on one side.
        Rigidbody body = player.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.constraints = RigidbodyConstraints.FreezeAll;
        // Scaled by 2, the local box from y 0 to 1 becomes y 0 to 2 in the world, 0.8 wide and 0.6
        // deep.
        R1Box(player, new Vector3(0.4f, 1, 0.3f), new Vector3(0, 0.5f, 0), false);
        // Made at Player's position and then parented, so Donny sits at local zero under Player
        // and moves with it.
        GameObject donny = Build.Make("Donny", player.transform.position, player.transform);
        donny.AddComponent<Animator>();
        donny.AddComponent<WalkerAnimatorScript>();
        Build.Audio(donny, "Donny_Rotor", "Donny_1", "Donny_2", "Donny_Schritt");
        Game.Wire("Donny", click: "WalkerAnimatorScript.OnClick");

        // Prefabs: the push arrow, the things that go into the inventory, the screws.
        GameObject arrow = R1Prefab("Arrow", null, Vector3.zero);
        arrow.AddComponent<SpriteRenderer>().sprite = Build.Sprite("Pfeil");
        R1Box(arrow, new Vector3(0.5f, 0.5f, 0.05f), Vector3.zero, true);
        arrow.AddComponent<R1_ArrowScript>();
        // One wiring per arrow the R1Arrows calls let spawn: count 2 for the fridge gives indices
        // 0 and 1, count 4 for the trampoline gives 0 to 3.
        foreach (string a in new[] { "Fridge_0", "Fridge_1", "Trampolin_0", "Trampolin_1", "Trampolin_2", "Trampolin_3" })
            Game.Wire("Arrow_" + a, click: "R1_ArrowScript.OnInteractionClick", down: "R1_ArrowScript.OnPointerDown", up: "R1_ArrowScript.OnPointerUp");
        // Far below the floor, whose bottom is at y -1.
        Vector3 away = new Vector3(0, -50, 0);
        // The middle shelf spans x 2.5 to 5.5 and z 29.5 to 30.5, so x 3.2, 4 and 4.8 at z 29.4
        // set the three tools side by side just in front of it, 1.5 above the floor.
        GameObject shears = R1Item("Gartenschere", "R1_Gartenschere", new Vector3(3.2f, 1.5f, 29.4f));
        shears.AddComponent<R1_ScrewdriverScript>();
        Build.Audio(shears, "Gartenschere_Schnitt");
        GameObject screwdriver = R1Item("Akkuschrauber", "R1_Akkuschrauber", new Vector3(4, 1.5f, 29.4f));
        // Setting tag through the component sets the tag of its object, so the raycaster child
        // carries R1_Akkuschrauber like the prefab itself.
        Build.Make("Akkuschrauber_Raycaster", parent: screwdriver.transform).AddComponent<R1_ScrewdriverScript>().tag = "R1_Akkuschrauber";
        GameObject plate = R1Item("Magnetplatte", "R1_Magnetplatte", new Vector3(4.8f, 1.5f, 29.4f));
        Game.Wire("Gartenschere", click: "R1_PickUp.PickItUp");
        Game.Wire("Akkuschrauber", click: "R1_PickUp.PickItUp");
        Game.Wire("Magnetplatte", click: "R1_PickUp.PickItUp");
        // These five start at away and are only referenced below: the gloves by the hook, the
        // rotor by the fan and the first hob plate, the carrot item by the carrot, the two crafted
        // items by the toolbox.
        GameObject gloves = R1Item("Handschuhe", "R1_Handschuhe", away);
        GameObject rotor = R1Item("Rotor", "R1_Rotor", away);
        GameObject carrotItem = R1Item("Karotte_Item", "R1_Karotte", away);
        GameObject magnetGloves = R1Item("Magnethandschuhe", "R1_Magnethandschuhe", away);
        GameObject rotorScrewdriver = R1Item("Rotorschrauber", "R1_Rotorschrauber", away);
        // Gravity stays on and the box is solid. This is the fridge's fifth container entry, the
        // only one marked to spawn, and x 13 and z 26.2 put it in line with the fridge, in front
        // of its face at z 27.45.
        GameObject peas = R1Prefab("Erbsenpackung", null, new Vector3(13, 2.2f, 26.2f));
        peas.AddComponent<Rigidbody>();
        R1Box(peas, new Vector3(0.3f, 0.4f, 0.3f), Vector3.zero, false);
        peas.AddComponent<R1_PeaPackage>();
        R1_AudioErbsen knock = peas.AddComponent<R1_AudioErbsen>();
        knock.audioSource = peas.AddComponent<AudioSource>();
        knock.clip = new[] { Build.Clip("Erbsen_Klopfen") };
        knock.pitch = new[] { 1f };
        // Thirteen screws, as many as the spots in screwSpotManual. Indices 0, 1 and 7 get the
        // three shelf tools at the end, and 6 and 12 stay null in the array handed to
        // R1_GlobalController.
        GameObject[] screws = new GameObject[18];
        foreach (int i in new[] { 2, 3, 4, 5, 8, 9, 10, 11, 13, 14, 15, 16, 17 })
        {
            screws[i] = R1Prefab("Schraube_" + i, "R1_Schraube", Vector3.zero);
            screws[i].AddComponent<SpriteRenderer>().sprite = Build.Sprite("Schraube");
            R1Box(screws[i], new Vector3(0.15f, 0.15f, 0.1f), Vector3.zero, true);
            screws[i].AddComponent<R1_ScrewScript>().speed = 10;
        }

        // Left: the potted plant, whose high leaves hide the gloves hook, and the middle shelf.
        GameObject plant = Build.Make("Topfpflanze", new Vector3(1.5f, 0, 27));
        // The low trigger spans y 0 to 1.5 around the pot. The high box, 1.6 tall around y 2.5,
        // spans y 1.7 to 3.3, so it covers both leaves at y 2.3.
        R1Box(plant, new Vector3(1, 1.5f, 1), new Vector3(0, 0.75f, 0), true);
        R1_PottedPlantScript potted = R1Furniture<R1_PottedPlantScript>(plant, true, 0);
        potted.blätter = new GameObject[2];
        // Leaves at x 1.2 and 1.8 and z 26.9 lie between the camera at z 10 and the hook at z
        // 27.8, at nearly its height of 2.5.
        for (int i = 0; i < 2; i++)
        {
            potted.blätter[i] = Build.Make("Topfpflanze_Blatt_" + i, new Vector3(1.2f + 0.6f * i, 2.3f, 26.9f), plant.transform);
            potted.blätter[i].AddComponent<MeshRenderer>();
        }
        potted.box_high_ref = Build.Make("Topfpflanze_Hoch", new Vector3(1.5f, 2.5f, 27.2f), plant.transform);
        R1Box(potted.box_high_ref, new Vector3(1.6f, 1.6f, 0.6f), Vector3.zero, true);
        Game.Wire("Topfpflanze", click: "R1_PottedPlantScript.OnPlantClick");
        GameObject hook = Build.Make("Handschuhhaken", new Vector3(1.5f, 2.5f, 27.8f));
        hook.AddComponent<SpriteRenderer>().sprite = Build.Sprite("Handschuhhaken");
        hook.AddComponent<R1_HandschuhHakenScript>().gloveReference = gloves;
        Game.Wire("Handschuhhaken", click: "R1_HandschuhHakenScript.OnClick");

        GameObject shelf = Build.Make("Regal_Mitte", new Vector3(4, 0, 30));
        R1Box(shelf, new Vector3(3, 3, 1), new Vector3(0, 1.5f, 0), true);
        // Three container slots, all null; the tools shown on the shelf are separate prefabs, not
        // entries of this array.
        R1Furniture<R1_3D_ContainerScript>(shelf, true, -0.3f).container = new GameObject[3];
        Game.Wire("Regal_Mitte", click: "R1_3D_ContainerScript.OnInteractionClick");

        GameObject carrot = Build.Make("Karotte", new Vector3(5.2f, 1.6f, 29.3f));
        Rigidbody carrotBody = carrot.AddComponent<Rigidbody>();
        carrotBody.mass = 10;
        // Mass 10 and every axis frozen keep the carrot where it is built, next to the magnet
        // plate (x 5.2 against 4.8).
        carrotBody.constraints = RigidbodyConstraints.FreezeAll;
        R1Box(carrot, new Vector3(0.3f, 0.2f, 0.3f), Vector3.zero, false);
        R1_CarrotScript carrotScript = carrot.AddComponent<R1_CarrotScript>();
        carrotScript.carrotReference = carrotItem;
        // An empty array, not null, as R1Furniture leaves its lists.
        carrotScript.container = new GameObject[0];
        Build.Audio(carrot, "Karotte_Schubs");
        Gravipull pull = carrot.AddComponent<Gravipull>();
        // The target is on the floor (y 0.1, just above its top), 1.3 to the right of the carrot's
        // start and 2.8 in front of it; the second point lies 1 further back, at z 27.5.
        pull.target = Build.Make("Karotte_Ziel", new Vector3(6.5f, 0.1f, 26.5f)).transform;
        pull.Hilfszielchen = Build.Make("Karotte_Hilfsziel", new Vector3(6.5f, 0.1f, 27.5f)).transform;
        pull.threshold = 0.3f;
        pull.Schubser = 5;
        pull.SecondsToStop = 5;
        pull.thrust = 100;
        Game.Wire("Karotte", click: "R1_CarrotScript.OnClick");

        // Middle: the toolbox on the floor under the fan, the fan behind its grid, the cable with a leaf
        // in front of it.
        GameObject toolbox = Build.Make("Toolbox", new Vector3(8, 0, 30));
        // Box from y 0 to 0.8 on the floor, straight under the fan at x 8 and y 3.5.
        R1Box(toolbox, new Vector3(1.2f, 0.8f, 0.8f), new Vector3(0, 0.4f, 0), true);
        R1_ToolboxScript box = R1Furniture<R1_ToolboxScript>(toolbox, true, -0.3f);
        box.reference = toolbox.AddComponent<MeshRenderer>();
        box.quadPrefab = R1Prefab("InteractionWidget_ToolboxQuadSprite", null, Vector3.zero);
        box.quadPrefab.AddComponent<SpriteRenderer>().sprite = Build.Sprite("Toolbox_Slot");
        R1Box(box.quadPrefab, new Vector3(1, 1, 0.05f), Vector3.zero, true);
        // Each slot tile carries an Overlay child with its own renderer, which
        // R1_ToolboxSpriteScript gets as quadOverlay.
        GameObject overlay = Build.Make("Overlay", parent: box.quadPrefab.transform);
        overlay.AddComponent<MeshRenderer>();
        box.quadPrefab.AddComponent<R1_ToolboxSpriteScript>().quadOverlay = overlay;
        box.buttonPrefab = R1Prefab("InteractionWidget_ToolboxButton", "Widget_ToolboxButton", Vector3.zero);
        // Renderer and collider both start disabled, so the craft button is neither drawn nor hit
        // by raycasts until something enables them.
        box.buttonPrefab.AddComponent<SpriteRenderer>().enabled = false;
        R1Box(box.buttonPrefab, new Vector3(1, 1, 0.05f), Vector3.zero, true).enabled = false;
        R1_ToolboxButtonScript craftButton = box.buttonPrefab.AddComponent<R1_ToolboxButtonScript>();
        craftButton.spriteOn = Build.Sprite("Bauen_An");
        craftButton.spriteOff = Build.Sprite("Bauen_Aus");
        toolbox.AddComponent<R1_Toolbox>().crafts = new[] { magnetGloves, rotorScrewdriver };
        Build.Audio(toolbox, "Toolbox_Basteln");
        Game.Wire("Toolbox", click: "R1_ToolboxScript.OnInteractionClick");
        Game.Wire("InteractionWidget_ToolboxQuadSprite_1", click: "R1_ToolboxSpriteScript.OnInteractionClick");
        Game.Wire("InteractionWidget_ToolboxQuadSprite_2", click: "R1_ToolboxSpriteScript.OnInteractionClick");
        Game.Wire("InteractionWidget_ToolboxButton", click: "R1_ToolboxButtonScript.OnInteractionClick");

        // Seen from the camera, the grid at z 31 is in front of the fan at 31.4, which is in front
        // of the housing at 31.6; all three share x 8 and y 3.5.
        GameObject housing = Build.Make("Ventilator_Main", new Vector3(8, 3.5f, 31.6f));
        housing.AddComponent<Animation>();
        // Housing and fan have no box collider, so R1Furniture records hasBoxCollider false for
        // them; the housing gets four slots, the fan one.
        R1Furniture<R1_3D_ContainerScript>(housing, false, 0).container = new GameObject[4];
        GameObject fan = Build.Make("Ventilator", new Vector3(8, 3.5f, 31.4f));
        fan.AddComponent<MeshRenderer>();
        R1Furniture<R1_3D_ContainerScript>(fan, false, 0).container = new GameObject[1];
        Build.Audio(fan, "Ventilator_Brummen");
        // The fan and the first hob plate share the one rotor prefab.
        fan.AddComponent<R1_RotorScript>().rotorSprite = rotor;
        GameObject grid = Build.Make("Grid-Texture", new Vector3(8, 3.5f, 31));
        grid.AddComponent<MeshRenderer>();
        // The 1.6 square trigger reaches 0.8 from its centre, just past the grid screw spots at
        // 0.7.
        R1Box(grid, new Vector3(1.6f, 1.6f, 0.05f), Vector3.zero, true);

        GameObject cable = Build.Make("Kabel", new Vector3(10, 2, 31), tag: "R1_Kabel");
        R1Box(cable, new Vector3(0.2f, 2, 0.1f), Vector3.zero, true);
        cable.AddComponent<SkinnedMeshRenderer>();
        cable.AddComponent<R1_ElectricScript>();
        Build.Audio(cable, "Kabel_Schnitt");
        Game.Wire("Kabel", click: "R1_ElectricScript.OnInteractionClick");
        // The cable's trigger spans y 1 to 3. The cut pieces at y 2.5 and 1.5, one per half, start
        // with renderers off at z 30.9, just in front of the cable.
        for (int i = 0; i < 2; i++)
            Build.Make("Kabel_ausgeschnitten_" + i, new Vector3(10, 2.5f - i, 30.9f)).AddComponent<SpriteRenderer>().enabled = false;
        // At the same x and y but z 30.8, the leaf is nearer the camera than the cable at 31.
        R1Leaf("Blatt_0", new Vector3(10, 2, 30.8f));

        // Right: the fridge, hanging on its screws, the trampoline, the plateau with the hob plates.
        GameObject fridge = Build.Make("Fridge", new Vector3(13, 2.2f, 28.2f), tag: "R1_Kühlschrank");
        // The box spans local y 0 to 3, so with the object at y 2.2 the fridge hangs from 2.2 to
        // 5.2, its bottom 2.2 above the floor top.
        R1Box(fridge, new Vector3(1.5f, 3, 1.5f), new Vector3(0, 1.5f, 0), true);
        Rigidbody fridgeBody = fridge.AddComponent<Rigidbody>();
        fridgeBody.useGravity = false;
        fridgeBody.mass = 100;
        fridge.AddComponent<Animator>();
        Build.Audio(fridge, "Fridge_Auf", "Fridge_Zu");
        R1_3D_ContainerScript cooler = R1Furniture<R1_3D_ContainerScript>(fridge, true, -0.5f);
        cooler.isAnimated = true;
        cooler.isHeavy = true;
        cooler.hasRigidBody = true;
        cooler.isScrewed = true;
        // Five slots with only the last filled, and the spawn list marks only that index true; the
        // two arrays are kept the same length.
        cooler.container = new GameObject[] { null, null, null, null, peas };
        cooler.interactionSpawnBooleanList = new[] { false, false, false, false, true };
        // Count 2 spawns only arrows 0 and 1, the side pair, so the fridge gets right and left
        // pushes but no back or forward ones.
        cooler.furnitureMovementScript = R1Arrows(fridge, arrow, new Vector3(0, 0.5f, -1), 2);
        // Both mesh colliders sit at z 27.44, about the fridge's front face at 28.2 - 0.75 =
        // 27.45, at heights 3.7 and 5.
        Build.Make("Cube.010", new Vector3(13, 3.7f, 27.44f), fridge.transform).AddComponent<MeshCollider>();
        Build.Make("Cube.011", new Vector3(13, 5, 27.44f), fridge.transform).AddComponent<MeshCollider>();
        GameObject sub = Build.Make("Fridge_SubCollider", fridge.transform.position, fridge.transform);
        // A solid copy of the fridge's trigger box, same size and centre, made disabled.
        R1Box(sub, new Vector3(1.5f, 3, 1.5f), new Vector3(0, 1.5f, 0), false).enabled = false;
        Game.Wire("Fridge", click: "R1_3D_ContainerScript.OnInteractionClick");

        // The trampoline: a trigger to land in and a thin solid base that rests on the floor.
        GameObject trampoline = Build.Make("Trampolin", new Vector3(20, 0, 28.6f), tag: "R1_Trampolin");
        // The trigger spans y 0 to 0.5 and the solid base y 0 to 0.2, both 2 by 2.
        R1Box(trampoline, new Vector3(2, 0.5f, 2), new Vector3(0, 0.25f, 0), true);
        R1Box(trampoline, new Vector3(2, 0.2f, 2), new Vector3(0, 0.1f, 0), false);
        trampoline.AddComponent<Rigidbody>().mass = 100;
        Build.Audio(trampoline, "Trampolin_Sprung");
        R1_TrampolineScript jumper = R1Furniture<R1_TrampolineScript>(trampoline, true, -0.7f);
        jumper.hasRigidBody = true;
        // Count 4 spawns all arrows; with the correction's z of -1.2 the front pair end at z -1.8.
        jumper.furnitureMovementScript = R1Arrows(trampoline, arrow, new Vector3(0, 0.5f, -1.2f), 4);
        Game.Wire("Trampolin", click: "R1_TrampolineScript.OnInteractionClick");

        Build.Make("Plateau", new Vector3(25, 2.75f, 28), tag: "R1_Plateu");
        // Looked up again by name, and GameObject.Find returns the first active object with that
        // name, so no other object may be called Plateau. The box spans x 22 to 28, y 2.5 to 3.0
        // and z 25.8 to 30.2.
        R1Box(GameObject.Find("Plateau"), new Vector3(6, 0.5f, 4.4f), Vector3.zero, true);
        for (int i = 0; i < 4; i++)
        {
            // Plates at x 23, 24.5, 26 and 27.5, y 3.1, just above the plateau top at 3.0.
            GameObject hob = Build.Make("3D_Herdplatte_" + i, new Vector3(23 + 1.5f * i, 3.1f, 30));
            R1Furniture<R1_3D_ContainerScript>(hob, false, 0).container = new GameObject[1];
            // Only plate 0 gets a renderer and the rotor script; the others stay plain one-slot
            // containers.
            if (i > 0) continue;
            hob.AddComponent<MeshRenderer>();
            hob.AddComponent<R1_RotorScript>().rotorSprite = rotor;
        }
        // At x 23 and z 29.3 this leaf lies in front of plate 0 at z 30.
        R1Leaf("Blatt_1", new Vector3(23, 3.25f, 29.3f));

        GameObject portal = Build.Make("Portal", new Vector3(5.24f, 8, 28));
        // At y 8, above the fridge's top at 5.2; its script gets a fresh AudioMixer.
        portal.AddComponent<R1_PortalScript>().mixer = new AudioMixer();
        Game.Wire("Portal", click: "R1_PortalScript.OnClick");

        // The canvas: inventory bar with eight slots (item image and counter label), timer, hints, reset.
        GameObject canvas = Build.Make("Canvas");
        Inventory inventory = canvas.AddComponent<Inventory>();
        GameObject bar = Build.Make("InventoryBar", parent: canvas.transform);
        bar.AddComponent<Image>();
        bar.AddComponent<R1_CanvasBarImageScript>();
        Game.Wire("InventoryBar", enter: "R1_CanvasBarImageScript.OnPointerEnter", exit: "R1_CanvasBarImageScript.OnPointerExit");
        // Slot i gets slotNr i and its own image and counter children, all named with i, so each
        // wiring names one object. Writing itemImages[i] needs Inventory's itemImages array to be
        // at least numItemSlots long once AddComponent returns.
        for (int i = 0; i < Inventory.numItemSlots; i++)
        {
            GameObject slot = Build.Make("ItemSlot_" + i, parent: bar.transform);
            slot.AddComponent<Image>();
            slot.AddComponent<I_ItemSlotController>().slotNr = i;
            Game.Wire("ItemSlot_" + i, click: "I_ItemSlotController.ClickOnItemSlot");
            inventory.itemImages[i] = Build.Make("ItemImage_" + i, parent: slot.transform).AddComponent<Image>();
            GameObject counter = Build.Make("ItemSlotText_" + i, parent: slot.transform);
            Build.Text(counter);
            counter.AddComponent<I_ItemSlotTextController>();
            Game.Wire("ItemSlotText_" + i, click: "I_ItemSlotTextController.IncreaseCount");
        }
        Build.Text(Build.Make("TextTimer", parent: canvas.transform));
        Build.Text(Build.Make("HelpText", parent: canvas.transform)).fontSize = 20;
        Build.Make("ResetButton", parent: canvas.transform).AddComponent<R1_Reset>();
        Game.Wire("ResetButton", click: "R1_Reset.Reset");

        GameObject ghost = Build.Make("GhostHook");
        ghost.AddComponent<R1_GhostHookScript>();
        Build.Audio(ghost, "Aufheben");
        GameObject shadow = Build.Make("GhostHookShadow", parent: canvas.transform);
        // White with alpha 0, so the image is fully transparent.
        shadow.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        Build.Make("Raycast_Gartenschere", parent: shadow.transform);
        Build.Make("Raycast_Akkuschrauber", parent: shadow.transform);

        // Pause: Escape opens the panel; its buttons go to the start screen, ask to quit, pause and
        // resume the sound effects.
        GameObject pauseCanvas = Build.Make("Canvas_Pause");
        PauseGame pause = pauseCanvas.AddComponent<PauseGame>();
        pause.panel = Build.Make("PausePanel", parent: pauseCanvas.transform).transform;
        pause.Dialog = Build.Make("ExitDialog", parent: pause.panel).transform;
        foreach (string b in new[] { "Button_Hauptmenue", "Button_Exit", "Button_TonAus", "Button_TonAn" })
            Build.Make(b, parent: pause.panel).AddComponent<Button>();
        Build.Make("Button_Ja", parent: pause.Dialog).AddComponent<Button>();
        Game.Wire("Button_Hauptmenue", click: "Canvas_Pause:PauseGame.GotoMainMenu");
        Game.Wire("Button_Exit", click: "Canvas_Pause:PauseGame.PressExit");
        Game.Wire("Button_Ja", click: "Canvas_Pause:PauseGame.ConfirmExit");
        Game.Wire("Button_TonAus", click: "SFX:SFX_Script.Pause");
        Game.Wire("Button_TonAn", click: "SFX:SFX_Script.UnPause");
        // Hidden last, after all children exist. The dialog sits inside the panel, so hiding the
        // panel hides both, and with its own flag off the dialog stays hidden when the panel alone
        // is shown again.
        pause.Dialog.gameObject.SetActive(false);
        pause.panel.gameObject.SetActive(false);

        Build.Audio(Build.Make("Music"), "R1_Musik");
        Build.Make("SFX").AddComponent<SFX_Script>().sfx = new List<GameObject>();

        // Last, so that the shelf starts before its items are spawned: they are pickable only while
        // Donny uses the shelf.
        GameObject room = Build.Make("Raum");
        R1_GlobalController global = room.AddComponent<R1_GlobalController>();
        screws[0] = shears;
        screws[1] = screwdriver;
        screws[7] = plate;
        // pickUpContainer is the same array object as screws, not a copy.
        global.pickUpContainer = screws;
        global.screwSpotManual = new[]
        {
            // Fridge door corners (from Cube.010), the grid's corners and the fan's hub (from
            // Ventilator), one spot in front of each hob plate.
            new Vector3(-0.5f, 1, -0.1f), new Vector3(0.5f, 1, -0.1f), new Vector3(-0.5f, -1, -0.1f), new Vector3(0.5f, -1, -0.1f),
            new Vector3(-0.7f, 0.7f, -0.55f), new Vector3(0.7f, 0.7f, -0.55f), new Vector3(-0.7f, -0.7f, -0.55f), new Vector3(0.7f, -0.7f, -0.55f),
            new Vector3(0, 0, -0.2f),
            new Vector3(0, 0.15f, -0.5f), new Vector3(0, 0.15f, -0.5f), new Vector3(0, 0.15f, -0.5f), new Vector3(0, 0.15f, -0.5f),
        };
        global.conditionList = new List<string> { "Ventilator ausschalten?", "Magnethandschuhe?", "Magnethandschuhe basteln?" };
        Build.Audio(room, "Karotte_Aufheben", "Akkuschrauber_Surren");
    }

    /// <summary>
    /// Creates the object through Host.Prefab, which keeps it outside every loaded scene, so its
    /// own behaviours never receive Awake, Start or Update; only copies made from it run. A null
    /// tag leaves the tag alone.
    /// </summary>
    static GameObject R1Prefab(string name, string tag, Vector3 position)
    {
        GameObject p = Host.Prefab(name);
        if (tag != null) p.tag = tag;
        // Copies made while R1 fades in land in scene 0; the Ruler destroys them at the next load.
        p.AddComponent<SceneControlling_DestryerScript>();
        p.transform.position = position;
        return p;
    }

    /// <summary>
    /// Size and centre are local and scale with the object. The collider is returned so a caller
    /// can disable it, and one object can get several, as the trampoline does.
    /// </summary>
    static BoxCollider R1Box(GameObject g, Vector3 size, Vector3 center, bool trigger)
    {
        BoxCollider c = g.AddComponent<BoxCollider>();
        c.size = size;
        c.center = center;
        c.isTrigger = trigger;
        return c;
    }

    // A prefab of a thing that goes into the inventory: its sprite is the inventory image.
    static GameObject R1Item(string name, string tag, Vector3 position)
    {
        GameObject p = R1Prefab(name, tag, position);
        p.AddComponent<SpriteRenderer>().sprite = Build.Sprite(name);
        // A 0.4 by 0.4 trigger, 0.1 deep, around the item's position; its sprite carries the
        // prefab's name.
        R1Box(p, new Vector3(0.4f, 0.4f, 0.1f), Vector3.zero, true);
        p.AddComponent<R1_PickUp>();
        return p;
    }

    /// <summary>
    /// Adds the furniture script T and fills its shared fields. hasBoxCollider is read now, so a
    /// box has to be added before this call: the plant, shelf, toolbox, fridge and trampoline get
    /// true, and the housing, fan and hob plates get false.
    /// </summary>
    static T R1Furniture<T>(GameObject g, bool barrier, float dockingZCorrection) where T : R1_3D_FurnitureScript, new()
    {
        T f = g.AddComponent<T>();
        f.furnitureName = g.name;
        f.isBarrier = barrier;
        f.hasBoxCollider = g.GetComponent<BoxCollider>() != null;
        // Used here: -0.3 for shelf and toolbox, -0.5 for the fridge, -0.7 for the trampoline, 0
        // for the rest.
        f.dockingPositionZCorrection = dockingZCorrection;
        // The inspector keeps arrays empty, not null.
        if (f is R1_3D_ContainerScript c) c.interactionSpawnBooleanList = new bool[0];
        // A caller that needs a spawn list replaces this empty one afterwards, as the fridge does
        // with five entries.
        return f;
    }

    // Arrows 0 and 1 left and right of the furniture push it right (Euler 0,0,0) and left (0,0,180);
    // arrows 2 and 3, in front, push it back (90,270,0) and forward (90,90,0).
    static R1_3D_FurnitureMovementScript R1Arrows(GameObject g, GameObject arrow, Vector3 correction, int count)
    {
        R1_3D_FurnitureMovementScript m = g.AddComponent<R1_3D_FurnitureMovementScript>();
        m.arrow = arrow;
        for (int i = 0; i < 4; i++)
        {
            m.arrowSpawnSelecta[i] = i < count;
            m.arrowPointingDirection[i] = i % 2 == 1;
            // i / 2 is integer division: 0 for arrows 0 and 1, 1 for 2 and 3. With the
            // trampoline's (0, 0.5, -1.2), the front pair get z -1.8 and the side pair -1.2.
            m.arrowPositionCorrection[i] = correction - new Vector3(0, 0, i / 2 * 0.6f);
        }
        m.ar1 = new float[] { 0, 0, 180 };
        m.ar2 = new float[] { 90, 270, 0 };
        m.ar3 = new float[] { 90, 90, 0 };
        return m;
    }

    static void R1Leaf(string name, Vector3 position)
    {
        // Both leaves share the tag R1_Blatt and a thin 0.5 square trigger, and only their names
        // tell them apart.
        GameObject leaf = Build.Make(name, position, tag: "R1_Blatt");
        R1Box(leaf, new Vector3(0.5f, 0.5f, 0.05f), Vector3.zero, true);
        leaf.AddComponent<R1_BlattScript>();
    }
}
