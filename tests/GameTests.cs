using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Play of the game itself, through the example's scene.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Bird 3's chants: an eagle sent out while bird 3 is in use must show one of these.
    /// </summary>
    private static readonly string[] s_chantsOfBird3 = { "Black gold black white!", "Animo Cheers!", "Tamaraw!", "Power!" };

    [Fact]
    public void FirstStartStoresDefaultsAndRaisesTheBird()
    {
        using (Played played = new Played())
        {
            string prefs = File.ReadAllText(Path.Combine(played.m_dataPath, "PlayerPrefs.txt"));
            // The prefs file is matched as one block, so this relies on Save writing keys in the
            // order they were first set, which a Dictionary with no removals gives in practice.
            Assert.Contains("Level=1\nLevelQuick=1\nLevelEndless=1\nHit=0\nMode=0\nRemoveads=0\ncurrentBird=0\nbirdbought0=1\nbirdbought1=0", prefs);
            Assert.Contains("birdbought8=0", prefs);
            Assert.Contains("[ad] banner BOTTOM_BANNER shown", played.Printed);
            Assert.Contains("[sign-in] player signed in", played.Printed);
            // The arrow root holds 100 arrows before any shot is made.
            Assert.Equal(100, Played.Scene.m_objectRootArrows.transform.m_children.Count);
            Assert.Contains("EaglesDown: 0 Eagles Down", played.Screen);
            Assert.Contains("Mode: LEVEL MODE", played.Screen);
            Assert.Contains("LevelText: Level\n", played.Screen);
            Assert.Contains("PLAYButton: PLAY", played.Screen);

            played.Do("wait 1");
            Assert.Equal(MTCHAR_STATES.IDLE, Played.Scene.m_scriptBird.m_currentState);
            Assert.InRange(Played.Scene.m_scriptBird.transform.position.y, -7f, -6.7f);
        }
    }

    [Fact]
    public void PlayHidesTheButtonsAndSendsEaglesWithTheChosenBirdsChants()
    {
        using (Played played = new Played())
        {
            // 1500 coins are added first so bird 3 can be taken; Play should then hide every
            // button and the tutorial.
            played.Do("AddCoins 1500", "UseBird 3", "UseBird 3", "Play");
            Assert.DoesNotContain("Button", played.Screen);
            Assert.DoesNotContain("Tutorial", played.Screen);
            Assert.Equal(MTCHAR_STATES.SWOOPUP, Played.Scene.m_scriptBird.m_currentState);
            // Passes if any one of the four chants is on an eagle clone's chant text; which chant
            // appears may vary.
            Assert.Contains(s_chantsOfBird3, chant => played.Screen.Contains("Eagle(Clone)/Chant: " + chant));

            // Eagles arrive over time: one after 4.9 more seconds, and a second one by 7.1
            // seconds.
            played.Do("wait 4.9");
            Assert.Single(Eagles());
            Assert.Contains("RUN", played.Screen);
            played.Do("wait 2.2");
            Assert.Equal(2, Eagles().Count());
        }
    }

    [Fact]
    public void AnArrowLeavesTheHeadAlongItsAngleOneAtATime()
    {
        using (Played played = new Played())
        {
            // Dragging from (170, 97) to (173, 100) must turn the head to 60 degrees, to one
            // decimal place.
            played.Do("wait 1", "Play", "down 170 97", "move 173 100");
            Assert.Equal(60, Played.Scene.m_objectCharHead.transform.localEulerAngles.z, 1);
            Assert.Contains("[sound] Shoot", played.Do("up 173 100", "wait 0.02"));
            Rigidbody2D arrow = Arrows().Single().GetComponent<Rigidbody2D>();
            // A direction 60 degrees from the x axis has x/y = cos 60 / sin 60 = 0.5 / 0.866 ≈
            // 0.577 = tan(π/6), so the arrow flies along the head's angle.
            Assert.Equal(Math.Tan(Math.PI / 6), arrow.velocity.x / arrow.velocity.y, 1);

            // A second drag straight after the shot must not launch a second arrow while the first
            // is still in flight.
            played.Do("down 100 170", "up 100 173");
            Assert.Single(Arrows());
        }
    }

    [Fact]
    public void AHitCountsUpInEndlessStopsTheBirdAndTheArrowStaysInItTillReset()
    {
        using (Played played = new Played())
        {
            Bird bird = Played.Scene.m_scriptBird;
            // Two ChangeMode calls step from level mode through quick mode to endless mode, the
            // same cycle that ModesGoRoundAndShowTheirOwnLevel checks.
            string printed = played.Do("ChangeMode", "ChangeMode", "wait 1", "Play", "down 100 170", "up 100 173", "wait 0.3");
            Assert.Contains("Score: 1\n", played.Screen);
            Assert.Contains("[fx] Blood: 100 particles", printed);
            Assert.Contains("[sound] Die", printed);
            Assert.Equal(MTCHAR_STATES.DIE, bird.m_currentState);
            GameObject arrow = Assert.Single(bird.m_listArrows);
            // The arrow that hit is parented to the bird, so it moves with the bird.
            Assert.Same(bird.transform, arrow.transform.parent);

            // The dead bird is moved and stopped in the arrow's path; the score must stay 1
            // because a dead bird does not count again.
            bird.transform.position = new Vector3(0, -3, 0);
            bird.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            played.Do("down 100 170", "up 100 173", "wait 0.3");
            Assert.Contains("Score: 1\n", played.Screen);
            Assert.Equal(MTCHAR_STATES.DIE, bird.m_currentState);
            // The arrow that passed the dead bird would go on to hit an eagle.
            foreach (Transform flying in Played.Scene.m_objectRootArrows.transform.m_children)
                flying.gameObject.SetActive(false);

            // While dead, the bird falls and turns, and the stuck arrow follows its x to three
            // decimal places.
            float y = bird.transform.position.y, turn = bird.transform.eulerAngles.z;
            played.Do("wait 2");
            Assert.True(bird.transform.position.y < y && bird.transform.eulerAngles.z != turn);
            Assert.Equal(bird.transform.position.x, arrow.transform.position.x, 3);

            // The round ends in a taunt within 10 seconds, and the one hit counts towards eagles
            // down.
            Assert.True(played.WaitFor("Taunt", 10));
            Assert.Contains(": 1 Eagles Down", played.Screen);
            // Reset must give the arrow back to the arrow root and let physics move it again.
            bird.Reset();
            Assert.Same(Played.Scene.m_objectRootArrows.transform, arrow.transform.parent);
            Assert.False(arrow.GetComponent<Rigidbody2D>().isKinematic);
        }
    }

    [Fact]
    public void TheBirdZigzagsInsideItsBoundsFacingItsWay()
    {
        using (Played played = new Played())
        {
            Bird bird = Played.Scene.m_scriptBird;
            played.Do("wait 1", "Play", "wait 1.2");
            // Steps 240 frames one at a time (4 seconds at 1/60 s each) so that bounds and facing
            // are checked on every frame.
            for (int frame = 0; frame < 4 * 60; frame++)
            {
                Engine.Step();
                Vector3 place = bird.transform.position;
                Assert.InRange(place.x, -5.85f, 5.85f);
                Assert.InRange(place.y, -1.2f, 9.2f);
                // Facing rule: x velocity and x scale must have opposite signs, so moving right
                // needs a negative x scale; a zero x velocity also fails.
                Assert.True(bird.GetComponent<Rigidbody2D>().velocity.x * bird.transform.localScale.x < 0);
            }
            Assert.Contains("[sound] Swoosh", played.Printed);
        }
    }

    [Fact]
    public void AClearedLevelCountsOnAndAnotherStartGoesOnFromIt()
    {
        string dataPath;
        using (Played played = new Played())
        {
            dataPath = played.m_dataPath;
            // One hit in level mode clears level 1. The score shows 0 at first, then counts up to
            // 2 over the next seconds, and level 2 is saved.
            string printed = played.Do("wait 1", "Play", "down 100 170", "up 100 173", "wait 0.5");
            Assert.Contains("Success: SUCCESS!", played.Screen);
            Assert.Contains("Score: 0", played.Screen);
            Assert.Contains("[sound] Success", printed);
            Assert.Contains("[leaderboard] LEADERBOARD_ID_LEVEL gets 1", printed);

            played.Do("wait 3.3");
            Assert.Contains("Score: 1\n", played.Screen);
            Assert.Contains("LevelText: Level\n", played.Screen);
            played.Do("wait 1");
            Assert.Contains("Score: 2", played.Screen);
            played.Do("wait 1");
            Assert.Equal(2, PlayerPrefs.GetInt("Level"));
            Assert.Contains("Tutorial", played.Screen);
            Assert.Equal(MTCHAR_STATES.SETUP, Played.Scene.m_scriptBird.m_currentState);
        }
        // Reuses the same data folder, so the saved prefs file is what makes the new session start
        // at level 2.
        using (Played played = new Played(dataPath))
        {
            Assert.Contains("Score: 2", played.Screen);
        }
    }

    [Fact]
    public void ALostRoundTauntsSavesABetterEndlessScoreAndSetsUpAgain()
    {
        using (Played played = new Played())
        {
            // Score 2 sets the round's score, so losing the round must save 2 as the endless best
            // and report it.
            played.Do("ChangeMode", "ChangeMode", "Play", "Score 2");
            Assert.True(played.WaitFor("Taunt", 10));
            Assert.Contains("[sound] Miss", played.Printed);
            Assert.Equal(2, PlayerPrefs.GetInt("LevelEndless"));
            Assert.Contains("[leaderboard] LEADERBOARD_ID_ENDLESS gets 2", played.Printed);
            Assert.Equal(MTCHAR_STATES.RUNOUT, Played.Scene.m_scriptBird.m_currentState);

            played.Do("wait 2");
            Assert.Contains("LevelText: Highscore", played.Screen);
            Assert.Contains("Score: 2", played.Screen);
            Assert.Contains("PLAYButton", played.Screen);
        }
    }

    [Fact]
    public void PastLevelThreeEveryFifthLossPlaysAVideo()
    {
        using (Played played = new Played())
        {
            // Level 4 is above three; three ChangeMode calls cycle back to level mode.
            PlayerPrefs.SetInt("Level", 4);
            played.Do("ChangeMode", "ChangeMode", "ChangeMode");
            for (int loss = 1; loss <= 5; loss++)
            {
                played.Do("Play");
                Assert.True(played.WaitFor("Taunt", 10));
                // The printed output builds up over the whole test, so losses 1 to 4 must show no
                // video and the fifth must show it.
                Assert.Equal(loss == 5, played.Printed.Contains("[ad] video video shown"));
                played.Do("wait 2");
            }
        }
    }

    [Fact]
    public void AFallenEagleIsHiddenAndTheRoundGoesOn()
    {
        using (Played played = new Played())
        {
            played.Do("ChangeMode", "ChangeMode", "Play", "wait 2");
            Bird eagle = Eagles().Single();
            // The only eagle is moved and stopped in the arrow's path; when it falls, it is hidden
            // and the round goes on without a taunt.
            eagle.transform.position = new Vector3(0, -3, 0);
            eagle.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            played.Do("down 100 170", "up 100 173", "wait 0.3");
            Assert.Equal(MTCHAR_STATES.DIE, eagle.m_currentState);

            played.Do("wait 2");
            Assert.False(eagle.gameObject.activeSelf);
            Assert.Equal(MTCHAR_STATES.IDLE, eagle.m_currentState);
            Assert.DoesNotContain("Taunt", played.Screen);
            Assert.Contains("Score: 1", played.Screen);
        }
    }

    [Fact]
    public void TheCakeFreezesAtItsFirstCollision()
    {
        using (Played played = new Played())
        {
            // Find only returns an active object with that name, so the cake must be active at the
            // start.
            GameObject cake = GameObject.Find("Cake");
            played.Do("wait 2");
            Assert.True(cake.GetComponent<Rigidbody2D>().isKinematic);
            float y = cake.transform.position.y;
            played.Do("wait 1");
            // After 2 seconds the cake has frozen between -12.5 and -11.5, and one more second
            // leaves its y exactly unchanged.
            Assert.InRange(y, -12.5f, -11.5f);
            Assert.Equal(y, cake.transform.position.y);
        }
    }

    [Fact]
    public void ModesGoRoundAndShowTheirOwnLevel()
    {
        using (Played played = new Played())
        {
            // Quick mode shows its own saved level (4) in the score text; a third ChangeMode
            // brings the mode value back to 0.
            PlayerPrefs.SetInt("LevelQuick", 4);
            played.Do("ChangeMode");
            Assert.Contains("Mode: QUICK MODE", played.Screen);
            Assert.Contains("Score: 4", played.Screen);
            Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
            played.Do("ChangeMode");
            Assert.Contains("Mode: ENDLESS MODE", played.Screen);
            Assert.Contains("LevelText: Highscore", played.Screen);
            played.Do("ChangeMode");
            Assert.Contains("Mode: LEVEL MODE", played.Screen);
            Assert.Equal(0, PlayerPrefs.GetInt("Mode"));
        }
    }

    [Fact]
    public void TheBackKeyClosesTheShopElseQuits()
    {
        using (Played played = new Played())
        {
            // The first back press only closes the open shop; the second one quits.
            played.Do("ShowShop", "back");
            Assert.DoesNotContain("ShopBird", played.Screen);
            Assert.False(Application.hasQuit);
            played.Do("back");
            Assert.True(Application.hasQuit);
        }
    }

    [Fact]
    public void AShareHandsTheScreenshotTextAndHashtagToTheShareSheet()
    {
        using (Played played = new Played())
        {
            string screenshot = Path.Combine(played.m_dataPath, "archereagle_screenshot.png");
            // Runs twice so that a second share, replacing the same file, is checked as well.
            foreach (string text in new[] { "Look at this", "And at this" })
            {
                string printed = played.Do("ShareScreenshotWithText " + text, "wait 1");
                Assert.True(File.Exists(screenshot));
                string share = printed.Split('\n').Single(line => line.StartsWith("[device] startActivity"));
                Assert.True(printed.IndexOf("[screenshot]") < printed.IndexOf(share));
                Assert.Contains("android.net.Uri.parse(file://" + screenshot + ")", share);
                Assert.Contains("EXTRA_TEXT, " + text + ")", share);
                Assert.Contains(ZGameMgr.instance.GAME_HASHTAG, share);
            }
        }
    }

    [Fact]
    public void AHeadshotBleedsPulsesAndHides()
    {
        using (Played played = new Played())
        {
            // A headshot at (1, 2) puts the blood effect there and shows HEADSHOT!.
            string printed = played.Do("HitHeadshot 1 2");
            Assert.Contains("[fx] HeadshotBlood plays", printed);
            Assert.Contains("[sound] Headshot", printed);
            Assert.Equal(new Vector3(1, 2, 0), Played.Scene.m_objectParticleBlood.transform.position);
            Assert.Contains("Headshot: HEADSHOT!", played.Screen);
            played.Do("wait 0.4");
            // The label grows to 1.2 by 0.4 seconds, is back to 1 by 0.85 seconds and is hidden by
            // then.
            Assert.Equal(1.2f, Played.Scene.m_objectHeadshot.transform.localScale.x, 2);
            played.Do("wait 0.45");
            Assert.DoesNotContain("HEADSHOT", played.Screen);
            Assert.Equal(1f, Played.Scene.m_objectHeadshot.transform.localScale.x, 2);
        }
    }

    [Fact]
    public void AddedEaglesAreShownAndSaved()
    {
        using (Played played = new Played())
        {
            // Adding 100 coins raises the eagles-down text and the Hit pref to 100, so both show
            // the same value.
            played.Do("AddCoins 100");
            Assert.Contains("EaglesDown: 100 Eagles Down", played.Screen);
            Assert.Equal(100, PlayerPrefs.GetInt("Hit"));
        }
    }

    private static System.Collections.Generic.IEnumerable<Bird> Eagles()
    {
        // `b &&` uses Object's bool conversion, which drops objects with no Bird and destroyed
        // ones; the player's own bird is left out too.
        return Engine.activeObjects.Select(go => go.GetComponent<Bird>()).Where(b => b && b != Played.Scene.m_scriptBird);
    }

    private static System.Collections.Generic.IEnumerable<GameObject> Arrows()
    {
        // Only active objects are counted, so arrows waiting in the pool are left out and only
        // arrows in flight count.
        return Engine.activeObjects.Where(go => go.tag == "Arrow");
    }
}
