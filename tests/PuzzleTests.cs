/*
 * Drives each puzzle panel of the game through xUnit facts built on GameTest. Every fact builds a
 * stage whose setup lambda wires a puzzle component, its puzzle object, a hidden coin and an
 * affected door by setting named fields with Set, then taps the object to open the panel. Open
 * stores the object, coin and door in instance fields, so Done, Solved and Opened read whatever
 * the latest Open built. A fact tries a failing input, then the solving one, checks the success
 * through Done, and ends with GodHand, which builds a fresh stage to check the god-hand path.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    using static Example.Widgets;

    /// <summary>
    /// Instance state is overwritten by every Open call; facts that open the same stage twice rely
    /// on that overwrite, not on any cleanup.
    /// </summary>
    public class PuzzleTests : GameTest
    {
        /// <summary>
        /// Set inside the stage setup before the kind callback runs, so callbacks such as Mirror
        /// and Web can rewire or extend it.
        /// </summary>
        Obj_Puzzle obj;
        /// <summary>
        /// The coin listed as the object's hidden item; its active flag is the only success signal
        /// Solved reads.
        /// </summary>
        Obj_Item hidden;
        /// <summary>
        /// Assigned by Door(); Orgol and Keys deactivate it so that a later assert proves the
        /// success turned it back on.
        /// </summary>
        Obj_Door door;
        /// <summary>
        /// Filled only by Box and read by Move, so it is meaningful only in the treasure box fact.
        /// </summary>
        ColorBlock[] blocks;

        /// <summary>
        /// Names get the index appended, so Pics("Image_dial", 5, t) gives Image_dial0 to
        /// Image_dial4; Digits looks images up by these names.
        /// </summary>
        static Image[] Pics(string name, int count, Transform parent)
        {
            return Enumerable.Range(0, count).Select(i => Picture(name + i, parent)).ToArray();
        }

        static Transform Canvas => Find("Canvas").transform;

        static bool Dead => GameController.instance.IsGameState(GameState.Dead);

        bool Solved => hidden.gameObject.activeSelf;

        /// <summary>
        /// Child 0 is the inactive "Opened" object that Door() adds as the door's first child.
        /// </summary>
        bool Opened => door.transform.GetChild(0).gameObject.activeSelf;

        /// <summary>
        /// Stores the door in the field before returning it, so Open can pass it into affectedObjs
        /// and the asserts read the same instance.
        /// </summary>
        Obj_Door Door()
        {
            door = Thing<Obj_Door>("Door", -2f, false);
            Obj("Opened", door.transform, false);
            return door;
        }

        // A stage with the puzzle object (hidden item, affected door) and its panel holding T; tapped with the item in use.
        T Open<T>(int stage, string name, Action<T, Transform> kind, string use = null) where T : Puzzle
        {
            // Captured by the setup lambda and assigned there, so it is non-null only once Stage
            // has run the lambda; the Tap and return below depend on that.
            T p = null;
            Stage(stage, () =>
            {
                GameObject panel = Panel("Panel_puzzle", Canvas, false);
                p = panel.AddComponent<T>();
                // Set returns its target, so the calls chain; result image, success sprite and
                // god-hand animator are wired the same way for every puzzle kind.
                p.Set("result_image", Picture("Image_result", panel.transform, false)).Set("success_sprite", Art("Success"))
                    .Set("GodHandAni", Obj("GodHand", panel.transform).AddComponent<Animator>());
                // Puzzle_SpiderWeb takes the ask popup through a differently named field from the
                // other puzzles; both receive the same Panel_askPopup.
                p.Set(p is Puzzle_SpiderWeb ? "uI_askPopup" : "uI_ItemAskPopup", Find<UI_AskPopup>("Panel_askPopup"));
                hidden = Thing<Obj_Item>("Item_coin", 2f, false);
                // The coin starts inactive, so Solved reads false until the puzzle's success
                // reveals it.
                hidden.gameObject.SetActive(false);
                // The door goes through Door(), which also fills the door field used by Opened.
                obj = Thing<Obj_Puzzle>(name, 0f, false).Set("puzzle", p).Set("hided_Obj_Items", new[] { hidden }).Set("affectedObjs", new Obj[] { Door() });
                // kind runs last, after obj and door exist, so it may replace the fields set
                // above, as Mirror does with affectedObjs.
                kind(p, panel.transform);
            });
            // Putting the item in use before the tap matters for objects that open only with it,
            // such as the stethoscope, nipper or lit paper.
            if (use != null)
                Use(use);
            Tap(name);
            return p;
        }

        // The success ran: hidden item shown, sprite on, collider off (but the piano's); the panel closes.
        void Done(bool piano = false)
        {
            Assert.True(Solved);
            Assert.True(obj.GetComponent<SpriteRenderer>().enabled);
            // piano is false for every puzzle but the piano, so this expects the collider disabled
            // unless Done(true) is called.
            Assert.Equal(piano, obj.GetComponent<Collider2D>().enabled);
            // 1.5 s of game time lets the panel finish closing before the last check.
            Engine.Run(1.5f);
            Assert.False(Active("Panel_puzzle"));
        }

        // A fresh stage: the god hand with none opens the shop; with two it solves the puzzle and leaves one.
        void GodHand<T>(int stage, string name, Action<T, Transform> kind, string use = null) where T : Puzzle
        {
            T p = Open(stage, name, kind, use);
            UserData.godHand = 0;
            // The message reaches the puzzle's Use_GodHand handler directly, as the god-hand
            // button would; the yes press below confirms the ask popup.
            p.SendMessage("Use_GodHand");
            Press("Button_yes");
            Assert.True(Active("Panel_shop"));
            Assert.False(Solved);
            // The shop is closed before the paid attempt so that the final assert shows the paid
            // path did not reopen it.
            Find<Shop>("Panel_shop").ClickBackButton();
            UserData.godHand = 2;
            p.SendMessage("Use_GodHand");
            Press("Button_yes");
            Engine.Run(1.5f);
            Assert.True(Solved);
            // Two before, one after: a successful use spends exactly one god hand.
            Assert.Equal(1, UserData.godHand);
            Assert.False(Active("Panel_shop"));
        }

        static void Spin(Action click, int times)
        {
            for (int i = 0; i < times; i++)
                click();
        }

        /// <summary>
        /// Button i is clicked times[i] times. The lambda captures the loop variable i, which stays
        /// correct because Spin calls it before the loop moves on.
        /// </summary>
        static void Turn(Action<int> click, params int[] times)
        {
            for (int i = 0; i < times.Length; i++)
                Spin(() => click(i), times[i]);
        }

        static void Dials(Puzzle p, Transform t)
        {
            // Five dial images serve both the four-digit and five-digit locks; the four-digit
            // facts turn only dials 0 to 3.
            p.Set("number_images", Pics("Image_dial", 5, t)).Set("number_sprites", Arts("Num_", 10));
        }

        // RustsLocker: a wrong number fails and is cleared, then 2694 opens it.
        [Fact]
        public void Locker_OpensOn2694()
        {
            Puzzle_Locker p = Open<Puzzle_Locker>(5, "RustsLocker", Dials);
            Assert.True(Active("Panel_puzzle"));
            // One click on the first dial gives a wrong code.
            p.ClickNumberButton(0);
            p.ClickOkButton();
            // One second of game time lets the failure finish before the panel is checked as still
            // open.
            Engine.Run(1f);
            Assert.False(Solved);
            Assert.True(Active("Panel_puzzle"));
            Turn(p.ClickNumberButton, 1, 6, 9, 4);
            p.ClickOkButton();
            Done();
            GodHand<Puzzle_Locker>(5, "RustsLocker", Dials);
        }

        void Mirror(Puzzle_Locker2 p, Transform t)
        {
            // The dials are shared with the plain locker; the extras are a letter image with five
            // letter sprites.
            Dials(p, t);
            p.Set("eng_image", Picture("Image_letter", t)).Set("eng_sprites", Arts("Letter_", 5));
            obj.Set("affectedObjs", new[] { "Dark", "Lit", "Hole", "Cover" }.Select(n => Obj(n, null).AddComponent<Obj_Normal>()))
                .Set("m_CheckObjs", new[] { Obj("Light", null).AddComponent<SpriteRenderer>().gameObject, Obj("Mirror", null) });
        }

        // MirrorLocker: all zeros fail; letter B with 7351 opens it and, the light on, shows only the lit result.
        [Fact]
        public void Locker2_OpensOnB7351()
        {
            Puzzle_Locker2 p = Open<Puzzle_Locker2>(10, "MirrorLocker", Mirror);
            // OK on untouched dials is a wrong code.
            p.ClickOkButton();
            Engine.Run(1f);
            Assert.False(Solved);
            // A single letter click, then the dials are turned from zero to 7, 3, 5 and 1.
            p.ClickEngButton();
            Turn(p.ClickNumberButton, 7, 3, 5, 1);
            p.ClickOkButton();
            Done();
            // Where keeps the names whose objects are active and Concat joins them, so "Lit" means
            // exactly one of the four is active and it is that one.
            Assert.Equal("Lit", string.Concat(new[] { "Dark", "Lit", "Hole", "Cover" }.Where(Active)));
            GodHand<Puzzle_Locker2>(10, "MirrorLocker", Mirror);
        }

        static void Compass(Puzzle_Locker3 p, Transform t)
        {
            // The wheel uses twenty number sprites, unlike the ten used by the dial locks.
            p.Set("wheel_rectTransform", Panel("Wheel", t).transform).Set("number_image", Picture("Image_number", t))
                .Set("number_sprites", Arts("Num_", 20));
        }

        // ElectricBox: turning on the same way past a target restarts from 5; 5, 12, 3 in alternate ways opens it.
        [Fact]
        public void Locker3_OpensOn5_12_3()
        {
            Puzzle_Locker3 p = Open<Puzzle_Locker3>(10, "ElectricBox", Compass);
            // Twelve left then nine right is a failing combination; after a second of game time
            // the box is still shut.
            Spin(p.ClickLeftButton, 12);
            Spin(p.ClickRightButton, 9);
            Engine.Run(1f);
            Assert.False(Solved);
            // These three alternating turns start from the restart position after the failed
            // attempt.
            Spin(p.ClickLeftButton, 2);
            Spin(p.ClickRightButton, 13);
            Spin(p.ClickLeftButton, 11);
            Done();
            Assert.True(Opened);
            GodHand<Puzzle_Locker3>(10, "ElectricBox", Compass);
        }

        static void Square(Puzzle_MagicSquare p, Transform t)
        {
            // Each tile gets a hidden Image_selected child as its selection overlay.
            Image[] tiles = Pics("Image_tile", 9, t);
            p.Set("number_images", tiles).Set("selectedNumber_images", tiles.Select(i => Picture("Image_selected", i.transform, false)))
                .Set("number_sprites", Arts("Num_", 9)).Set("Selectednumber_sprites", Arts("Sel_", 9));
        }

        // MagicSquareFrame: swaps leave it shut until every row and column makes 15, then the door opens.
        [Fact]
        public void MagicSquare_OpensWhenLinesMake15()
        {
            Puzzle_MagicSquare p = Open<Puzzle_MagicSquare>(10, "MagicSquareFrame", Square);
            // The fourteen clicks pair up into seven swaps: 0↔1, 1↔6, 2↔5, 3↔8, 5↔6, 6↔8, 7↔8. The
            // check runs before each click, so no board before the last swap may count as solved.
            foreach (int tile in new[] { 0, 1, 1, 6, 2, 5, 3, 8, 5, 6, 6, 8, 7, 8 })
            {
                Assert.False(Solved);
                p.ClickNumberButton(tile);
            }
            Done();
            Assert.True(Opened);
            GodHand<Puzzle_MagicSquare>(10, "MagicSquareFrame", Square);
        }

        static void Pad(Puzzle_NumPad p, Transform t)
        {
            // Ten button images, one per digit 0 to 9.
            p.Set("num_images", Pics("Image_num", 10, t));
        }

        // SmallLocker: shut without the stethoscope; a wrong set fails, a fifth digit is refused, 1478 opens it.
        [Fact]
        public void NumPad_OpensOn1478()
        {
            Puzzle_NumPad p = Open<Puzzle_NumPad>(9, "SmallLocker", Pad);
            // With no item in use the tap opened nothing, so the panel is still inactive.
            Assert.False(Active("Panel_puzzle"));
            Use("Item_stethoScope");
            Tap("SmallLocker");
            // Four digits, 1, 4, 7, 9, make a wrong code.
            Array.ForEach(new[] { 1, 4, 7, 9 }, p.ClickNumButton);
            p.ClickOkButton();
            Engine.Run(1f);
            Assert.False(Solved);
            // The fifth press, 9, tests that a digit beyond four is refused.
            Array.ForEach(new[] { 8, 7, 4, 1, 9 }, p.ClickNumButton);
            p.ClickOkButton();
            Done();
            // GodHand also needs the stethoscope in use, or its tap would open nothing.
            GodHand<Puzzle_NumPad>(9, "SmallLocker", Pad, "Item_stethoScope");
        }

        void Orgol(Puzzle_OrgolDoorLocker p, Transform t)
        {
            Dials(p, t);
            door.gameObject.SetActive(false);
        }

        // OrgolPuzzle: all zeros fail, 25013 opens it and shows what it hides.
        [Fact]
        public void OrgolDoorLocker_OpensOn25013()
        {
            Puzzle_OrgolDoorLocker p = Open<Puzzle_OrgolDoorLocker>(11, "OrgolPuzzle", Orgol);
            p.ClickOkButton();
            Engine.Run(1f);
            Assert.False(Solved);
            Turn(p.ClickNumberButton, 2, 5, 0, 1, 3);
            p.ClickOkButton();
            Done();
            Assert.True(door.gameObject.activeSelf);
            GodHand<Puzzle_OrgolDoorLocker>(11, "OrgolPuzzle", Orgol);
        }

        void Keys(Puzzle_Piano p, Transform t)
        {
            // Seven key images, one per colour name used by Play.
            p.Set("Piano_Images", Pics("Image_key", 7, t));
            door.gameObject.SetActive(false);
        }

        static void Play(Puzzle p, string notes)
        {
            foreach (char note in notes)
            {
                // Each digit picks one of the seven colour names by note - '1', so '3' gives index
                // 2 and sends Piano_Button_Yellow. A digit outside 1 to 7 would index outside the
                // array and throw.
                p.SendMessage("Piano_Button_" + "Red Orange Yellow Green Sky Blue Purple".Split()[note - '1']);
                // 1.1 s after each note lets it finish before the next one is sent.
                Engine.Run(1.1f);
            }
        }

        // PianoPuzzle: a wrong note restarts the tune; 31524 plays it, the piano stays tappable.
        [Fact]
        public void Piano_PlaysTune31524()
        {
            Puzzle_Piano p = Open<Puzzle_Piano>(11, "PianoPuzzle", Keys);
            // "31527" ends on a wrong note, and the lone "4" after it must not complete the tune.
            Play(p, "31527");
            Play(p, "4");
            Assert.False(Solved);
            Play(p, "31524");
            // true because the piano's collider stays enabled after success.
            Done(true);
            Assert.True(door.gameObject.activeSelf);
            GodHand<Puzzle_Piano>(11, "PianoPuzzle", Keys);
        }

        void Web(Puzzle_SpiderWeb p, Transform t)
        {
            // The spider moves through its own RectTransform inside the panel.
            p.Set("spider_rectTransform", Panel("Spider", t).transform);
            Obj("Web", obj.transform, false);
            Obj("Cleared", obj.transform, false);
        }

        // SpiderWeb: opened with the lit paper; without the hammer the spider arrives and kills, with it the web clears.
        [Fact]
        public void SpiderWeb_HammerStopsTheSpider()
        {
            Puzzle_SpiderWeb p = Open<Puzzle_SpiderWeb>(7, "SpiderWeb", Web, "Item_fireCandlePaper");
            // Opening with the lit paper consumes it.
            Assert.False(Inventory.instance.IsExistItem("Item_fireCandlePaper"));
            p.ClickSpider();
            // At 7 s the player is still alive; by 9 s the spider has arrived.
            Engine.Run(7f);
            Assert.False(Dead);
            Engine.Run(2f);
            Assert.True(Dead);
            Assert.False(Solved);

            // A fresh stage replaces obj, hidden and door, so the second half does not see the
            // death from the first.
            p = Open<Puzzle_SpiderWeb>(7, "SpiderWeb", Web, "Item_fireCandlePaper");
            Use("Item_hammer");
            p.ClickSpider();
            Assert.True(Solved);
            Assert.True(obj.transform.GetChild(1).gameObject.activeSelf);
            // Here success turns the sprite off, unlike the check in Done; Done is not called for
            // this puzzle.
            Assert.False(obj.GetComponent<SpriteRenderer>().enabled);
            GodHand<Puzzle_SpiderWeb>(7, "SpiderWeb", Web, "Item_fireCandlePaper");
        }

        static void Bomb(Puzzle_TimeBomb p, Transform t)
        {
            // The nipper image starts hidden; it has two sprites, and there are eight cables
            // indexed 0 to 7.
            p.Set("nipper_rectTransform", Picture("Image_nipper", t, false).transform).Set("nipper_sprites", Arts("Nipper_", 2))
                .Set("cable_images", Pics("Image_cable", 8, t));
        }

        static void Cut(Puzzle_TimeBomb p, params int[] cables)
        {
            foreach (int cable in cables)
            {
                p.ClickCableButton(cable);
                // 0.7 s after each cut lets its result play out before the next cut or assert.
                Engine.Run(0.7f);
            }
        }

        // TimeBomb: with the nipper, a wrong pair of cuts kills; the first and last cables defuse it.
        [Fact]
        public void TimeBomb_EndCablesDefuse()
        {
            Puzzle_TimeBomb p = Open<Puzzle_TimeBomb>(2, "TimeBomb", Bomb, "Item_nipper");
            // Cables 0 and 3 are a wrong pair, which ends the game.
            Cut(p, 0, 3);
            Assert.True(Dead);
            Assert.False(Solved);

            p = Open<Puzzle_TimeBomb>(2, "TimeBomb", Bomb, "Item_nipper");
            // The first cable alone leaves the bomb unsolved; cable 7, the last of 0 to 7,
            // completes it.
            Cut(p, 0);
            Assert.False(Solved);
            Cut(p, 7);
            Done();
            GodHand<Puzzle_TimeBomb>(2, "TimeBomb", Bomb, "Item_nipper");
        }

        void Box(Puzzle_TreasureBox p, Transform t)
        {
            // Each of the seven blocks becomes a ColorBlock holding a hidden selection child, both
            // colour sprites and a link back to the puzzle.
            blocks = Pics("Image_block", 7, t).Select(i => i.gameObject.AddComponent<ColorBlock>()
                .Set("selected_obj", Obj("Selected", i.transform, false)).Set("blueColor_sprite", Art("Blue"))
                .Set("yellowColor_sprite", Art("Yellow")).Set("puzzle_TreasureBox", p)).ToArray();
            p.Set("colorBlocks", blocks);
        }

        /// <summary>
        /// Each move clicks the current black block, the gap, then the target, so the target moves
        /// into the gap. First throws if no block is black.
        /// </summary>
        void Move(params int[] pieces)
        {
            foreach (int piece in pieces)
            {
                blocks.First(b => b.IsColor(Color.black)).Click();
                blocks[piece].Click();
            }
        }

        // PuzzleBox: a dead end resets the row; blues and yellows swapped across the gap open the box.
        [Fact]
        public void TreasureBox_SwapsTheColours()
        {
            Open<Puzzle_TreasureBox>(8, "PuzzleBox", Box);
            // Moving 2 then 1 leads to a dead end: block 1 is black at once, and after a second
            // the row is reset with block 1 blue and block 3 black.
            Move(2, 1);
            Assert.True(blocks[1].IsColor(Color.black));
            Engine.Run(1f);
            Assert.True(blocks[1].IsColor(Color.blue) && blocks[3].IsColor(Color.black));
            // Fourteen moves leave the puzzle one move short; the fifteenth, 3, completes the
            // swap.
            Move(2, 4, 5, 3, 1, 0, 2, 4, 6, 5, 3, 1, 2, 4);
            Assert.False(Solved);
            Move(3);
            Done();
            // The door's sprite being enabled shows the success reached it through affectedObjs.
            Assert.True(door.GetComponent<SpriteRenderer>().enabled);
            GodHand<Puzzle_TreasureBox>(8, "PuzzleBox", Box);
        }

        static void Sockets(Puzzle_Equip p, Transform t)
        {
            // Four sockets with one sprite per bulb shape.
            p.Set("images", Pics("Image_socket", 4, t)).Set("sprites", Arts("Bulb_", 4));
        }

        static void Fill(Puzzle_Equip p, params string[] bulbs)
        {
            // Bulb i goes into socket i: the name becomes the item Item_<name>bulb, which is put
            // in use before that socket is clicked, so "circle" gives Item_circlebulb.
            for (int i = 0; i < bulbs.Length; i++)
            {
                Use("Item_" + bulbs[i] + "bulb");
                p.ClickButton(i);
            }
        }

        // ElecDoor: bulbs in a wrong order fail and come out again; square, circle, star, diamond open the door.
        [Fact]
        public void Equip_BulbsInOrderOpenTheDoor()
        {
            Puzzle_Equip p = Open<Puzzle_Equip>(4, "ElecDoor", Sockets);
            Fill(p, "circle", "square", "star", "diamond");
            Assert.False(Solved);
            // The circle bulb was used up by going into its socket.
            Assert.False(Inventory.instance.IsExistItem("Item_circlebulb"));
            // Clicking the filled sockets 0 and 1 takes their bulbs back, which returns the circle
            // bulb to the inventory.
            p.ClickButton(0);
            p.ClickButton(1);
            Assert.True(Inventory.instance.IsExistItem("Item_circlebulb"));
            // Only sockets 0 and 1 are refilled, with square then circle; sockets 2 and 3 keep the
            // star and diamond from the first fill.
            Fill(p, "square", "circle");
            Done();
            Assert.True(Opened);
            GodHand<Puzzle_Equip>(4, "ElecDoor", Sockets);
        }

        // An Obj_Popup whose panel is a UI_Popup with a clue text or not, and five pictures.
        static UI_Popup Clue(string name, float x, bool text)
        {
            GameObject panel = Panel("Panel_" + name, Canvas, false);
            // With text false the field is null, so the popup shows only its digit images.
            UI_Popup popup = panel.AddComponent<UI_Popup>().Set("text", text ? Label("Text_clue", panel.transform) : null)
                .Set("hint_images", Pics("Image_digit", 5, panel.transform)).Set("hint_sprites", Arts("Digit_", 10));
            // The popup object is placed at x and opens this panel when tapped.
            Thing<Obj_Popup>(name, x, false).Set("popup_panel", popup);
            return popup;
        }

        static string Digits()
        {
            // Reads the last character of the sprite names on Image_digit0 to Image_digit3, so
            // only four of the five images count.
            return string.Concat(Enumerable.Range(0, 4).Select(i => Find<Image>("Image_digit" + i).sprite.name.Last()));
        }

        // The acid bottle's popup shows its clue from the puzzle data; with the hammer in use it kills instead.
        [Fact]
        public void Popup_ShowsClueText()
        {
            UI_Popup popup = null;
            Stage(4, () => popup = Clue("HydrochloricAcidBottle", 0f, true));
            Tap("HydrochloricAcidBottle");
            // The clue text comes from the puzzle data for this object name.
            Assert.Equal("Hydrochloric acid. Breaking it would be a disaster.", TextOf("Text_clue"));
            // Closed before the hammer tap, so the final check shows that tap did not reopen it.
            popup.Close();
            Use("Item_hammer");
            Tap("HydrochloricAcidBottle");
            // With the hammer in use the tap ends the game instead of opening the popup.
            Assert.True(Dead);
            Assert.False(popup.gameObject.activeSelf);
        }

        // Stage 9: the scratch shows PurpleLocker's digits reversed, the computer screen AluminiumLocker's.
        [Fact]
        public void HintPopups_ShowLockerDigits()
        {
            UI_Popup scratch = null;
            Stage(9, () =>
            {
                scratch = Clue("Scratch", -2f, false);
                // Both popups name their images Image_digit0 to Image_digit4.
                Clue("ComputerScreen", 2f, false);
            });
            Tap("Scratch");
            Assert.Equal("2059", Digits());
            // The scratch popup is closed first, so Digits sees only the computer screen's images.
            scratch.Close();
            Tap("ComputerScreen");
            Assert.Equal("6031", Digits());
        }

        static SpriteRenderer Lamp(string name, Transform parent = null)
        {
            SpriteRenderer lamp = Obj(name, parent).AddComponent<SpriteRenderer>();
            // Starts disabled, so an enabled renderer shows something switched it on.
            lamp.enabled = false;
            return lamp;
        }

        // Stage 5: each lamp group sums to a Lights digit; the gray lens taken in lights the RustsLocker digits' cells, until the light goes off.
        [Fact]
        public void Stage5_LampsAndLensShowDigits()
        {
            SpriteRenderer[] lamps = null;
            GameObject[] cells = null;
            Stage(5, () =>
            {
                // Sixteen lamps make four groups of four.
                lamps = Enumerable.Range(0, 16).Select(i => Lamp("Lamp")).ToArray();
                Obj("Lights", null).AddComponent<Obj_Light>().Set("light_spriteRenderers", lamps);
                cells = Enumerable.Range(0, 9).Select(i => Obj("Cell", null, false)).ToArray();
                // The machine gets eight lens sprites, nine beam sprites, eight wall sprites and
                // nine cells for the popup light.
                Thing<Obj_LensMachine>("LensMachine", 0f, false).Set("lens_spriteRenderer", Lamp("Lens")).Set("light_spriteRenderer", Lamp("Beam"))
                    .Set("wallNumLight_spriteRenderer", Lamp("Wall")).Set("steinfield_light_obj", Obj("Glass", null))
                    .Set("lens_sprites", Arts("Lens_", 8)).Set("light_spirtes", Arts("Beam_", 9)).Set("wallLight_spirtes", Arts("Wall_", 8))
                    .Set("lensLightPopup_light_objs", cells);
            });
            // Group g covers lamps 4g to 4g+3, and a lit lamp at place i (1 to 4) adds i, so a
            // group digit ranges from 0 to 10; a digit of 4 is lamp 4 alone or lamps 1 and 3.
            Assert.Equal(new[] { 4, 1, 7, 2 }, Enumerable.Range(0, 4).Select(g => Enumerable.Range(1, 4).Where(i => lamps[g * 4 + i - 1].enabled).Sum()));
            Use("Item_graylens");
            Tap("LensMachine");
            // Tapping with the gray lens in use takes it into the machine.
            Assert.False(Inventory.instance.IsExistItem("Item_graylens"));
            // The first ShowLight turns the light on; the second, below, turns it off again.
            Find("LensMachine").SendMessage("ShowLight");
            // Of the nine cells, only 1, 3, 5 and 8 are lit.
            Assert.Equal(new[] { 1, 3, 5, 8 }, Enumerable.Range(0, 9).Where(i => cells[i].activeSelf));
            Find("LensMachine").SendMessage("ShowLight");
            Assert.DoesNotContain(cells, cell => cell.activeSelf);
        }

        static void Light(Obj_LampLight lamps, params int[] order)
        {
            foreach (int i in order)
                lamps.transform.GetChild(i).SendMessage("Find");
        }

        // Stage 8: with the switch on, lamps lit in another order do nothing; in the set order they open the door.
        [Fact]
        public void LampLight_OrderOpensTarget()
        {
            Obj_LampLight lamps = null;
            Stage(8, () =>
            {
                GameObject go = Obj("LampLight", null);
                for (int i = 0; i < 16; i++)
                    Lamp("Lamp", go.transform);
                // Both the door and the inactive Reward are affected, so a correct order must
                // reach both.
                lamps = go.AddComponent<Obj_LampLight>().Set("arrows_obj", Obj("Arrows", null))
                    .Set("affectedObjs", new Obj[] { Door(), Obj("Reward", null, false).AddComponent<Obj_Normal>() });
            });
            // The switch is turned on before any lamp is lit.
            lamps.OnSwitch();
            // Thirteen of the sixteen lamps; 0, 3 and 4 are never lit.
            int[] order = { 12, 8, 9, 13, 14, 10, 6, 5, 1, 2, 7, 11, 15 };
            // The same lamps in reverse order must not open the door.
            Light(lamps, order.Reverse().ToArray());
            Assert.False(Opened);
            Light(lamps, order);
            // The order is sent twice, and the result is checked only after the second pass.
            Light(lamps, order);
            Assert.True(Opened);
            Assert.True(Active("Reward"));
        }

        // Stage 11: the music sheet's notes stand at the PianoPuzzle digits 3, 1, 5, 2, 4.
        [Fact]
        public void MusicSheet_PlacesPianoNotes()
        {
            Image[] notes = null;
            Stage(11, () =>
            {
                Observe_MusicSheet sheet = Add<Observe_MusicSheet>("Image_sheet", Canvas);
                // Five note images, each passing its RectTransform to the sheet, which places
                // them.
                sheet.Set("m_RectTransform", (notes = Pics("Image_note", 5, sheet.transform)).Select(n => n.rectTransform));
            });
            // Digits 3, 1, 5, 2, 4 give these heights: digit 1 at -41, then 11 higher for each
            // digit, up to 5 at 3.
            Assert.Equal(new[] { -19f, -41f, 3f, -30f, -8f }, notes.Select(n => n.rectTransform.localPosition.y));
        }

        // Stage 13: the cup hint shows the TrashBox digits 3142 as its pictures.
        [Fact]
        public void Stage13Hint_ShowsTrashBoxDigits()
        {
            Image[] hint = null;
            Stage(13, () =>
            {
                Observe_Stage13Hint cup = Add<Observe_Stage13Hint>("Image_cup", Canvas);
                // The hint type "Cup" makes the four hint images take cup sprites.
                cup.Set("m_HintType", "Cup").Set("m_BG", Picture("Image_bg", cup.transform)).Set("m_Hint", hint = Pics("Image_hint", 4, cup.transform))
                    .Set("m_SpriteBGList", Arts("Bg_", 4)).Set("m_CupSpriteList", Arts("Cup_", 4));
            });
            // Sprite indexes are one below the digits, so 3, 1, 4, 2 show Cup_2, Cup_0, Cup_3 and
            // Cup_1.
            Assert.Equal("Cup_2 Cup_0 Cup_3 Cup_1", string.Join(" ", hint.Select(i => i.sprite.name)));
        }

        // Stage 12: the vending machine takes the note in use; 1000 does not buy capsule 2 but buys capsule 1.
        [Fact]
        public void VendingMachine_SellsCapsules()
        {
            UI_Popup machine = null;
            Stage(12, () => machine = Clue("vendingMachine", 0f, true));
            Tap("vendingMachine");
            Use("Item_oneThousandMoney");
            // Set_Money takes the note in use, removes it from the inventory and shows 1000 in the
            // clue text.
            machine.Set_Money();
            Assert.Equal("1000", TextOf("Text_clue"));
            Assert.False(Inventory.instance.IsExistItem("Item_oneThousandMoney"));
            // The 1000 held does not buy capsule 2, so no item appears.
            machine.Select_Capsule_2();
            machine.Get_SelectCapsuleProduct();
            Assert.False(Inventory.instance.IsExistItem("Item_capsule_2"));
            machine.Select_Capsule_1();
            machine.Get_SelectCapsuleProduct();
            Assert.True(Inventory.instance.IsExistItem("Item_capsule_1"));
            // Capsule 1 spends the whole 1000, leaving 0.
            Assert.Equal("0", TextOf("Text_clue"));
        }
    }
}
