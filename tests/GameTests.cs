/*
 * Drives the game through Scenes, frame by frame, and checks dealing, snapping, winning, ads,
 * music and sound. Each test starts with Scenes.Splash, whose level load destroys what earlier
 * tests left unless it was kept, then builds Game 2 where needed. Counters such as
 * InterstitialAd.Loaded and Shown, the sound click count and the picture pool are static and
 * outlive a test, so tests read them at their start and assert differences, or reset them as the
 * dealing test does.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One game, as in the player: each test runs the splash, then opens the scene it needs.
public class GameTests
{
    /// <summary>
    /// First throws when no object has the name; inactive objects, such as a filled outline, are
    /// still found.
    /// </summary>
    static GameObject Obj(string name)
    {
        return Engine.objects.First(g => g.name == name);
    }

    /// <summary>
    /// The only names allowed to survive a load back to Menu.
    /// </summary>
    static readonly string[] Lasting = { "Music", "Sound", "ManagerGoogle" };

    [Fact]
    public void SplashLoadsTheMenu()
    {
        Scenes.Splash();
        // Splash runs a single frame, so the splash controller must load Menu within it.
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void EachLevelDealsMatchingPicturesAndHidesTheUnusedPieces()
    {
        // The reset below reaches the private nested Levels class and swaps in an empty static
        // inUse list, since picks left from earlier tests would break the no-repeat check.
        Scenes.Splash();
        // a fresh picture pool: the first ten levels (40 of the 42 pictures) must repeat none, and no level its own
        typeof(Game_2_Controller).GetNestedType("Levels", BindingFlags.NonPublic)
            .GetField("inUse", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new List<byte>());
        Game_2_Controller game = Scenes.Game2();
        var dealt = new List<string>();
        bool fewer = false, allAgain = false, shuffled = false;
        // So many levels make the random outcomes checked after the loop, a four-piece level after
        // a smaller one and a moved first outline, all but certain.
        for (int level = 0; level < 2000; level++)
        {
            // Level 0 is the one Game2 dealt on its first frame; later ones come from NextLevel
            // called directly, with no frames between.
            if (level > 0) game.NextLevel();
            Assert.InRange(game.CountItem, 2, 4);
            Assert.Matches("^[123]$", game.fon.sprite.name);
            for (int i = 1; i <= 4; i++)
            {
                Image piece = Obj("insert" + i).GetComponent<Image>(), place = Obj("place" + i).GetComponent<Image>();
                // Pieces 1 to CountItem are in play: with CountItem 2, insert3 and insert4 are
                // disabled and their outlines disabled with colliders off, yet still active.
                bool used = i <= game.CountItem;
                Assert.Equal(used, piece.enabled);
                Assert.Equal(used, place.enabled && place.collider.enabled);
                Assert.True(place.gameObject.activeSelf);
                if (!used) continue;
                // Every used piece is back on its start row, x = 3i − 7.5 (−4.5, −1.5, 1.5, 4.5),
                // even insert1 after the drag at level 0.
                Assert.Equal(new Vector3(3 * i - 7.5f, 3, 0), piece.transform.position);
                Assert.Equal(new Vector3(0.7f, 0.7f, 0), piece.transform.localScale);
                Assert.False(piece.GetComponent<PuzzleElementController>().m_SetInTrue);
                // Accepts img1 to img42, with no leading zeros.
                Assert.Matches("^img([1-9]|[1-3][0-9]|4[0-2])$", piece.sprite.name);
                // An outline carries the piece's number: img17 needs ptr17.
                Assert.Equal("ptr" + piece.sprite.name.Substring(3), place.sprite.name);
                // For the first ten levels no picture may repeat at all; after that only within a
                // level, where Skip leaves the last i − 1 entries, the pieces already dealt this
                // level: at i = 3, the two before it.
                Assert.DoesNotContain(piece.sprite.name, level < 10 ? dealt : dealt.Skip(dealt.Count - i + 1));
                dealt.Add(piece.sprite.name);
            }
            // With four pieces the outlines fill the four columns, in whatever order.
            if (game.CountItem == 4)
                Assert.Equal(new[] { -4.5f, -1.5f, 1.5f, 4.5f }, Enumerable.Range(1, 4).Select(i => Obj("place" + i).transform.position.x).OrderBy(x => x));
            // Set once the first outline has been dealt away from its build column.
            shuffled |= Obj("place1").transform.position.x != -4.5f;
            // Set when a four-piece level follows a smaller one.
            allAgain |= fewer && game.CountItem == 4;
            fewer = game.CountItem < 4;
            // Placing a piece at level 0 leaves a moved piece and a hidden outline, so the later
            // checks prove NextLevel restores both.
            if (level == 0) Scenes.Drag(Obj("insert1"), Obj("place1"));
        }
        Assert.True(allAgain);
        Assert.True(shuffled);
    }

    [Fact]
    public void APieceLocksOnItsOwnOutlineAndGoesBackFromAnyOther()
    {
        Scenes.Splash();
        Game_2_Controller game = Scenes.Game2();
        // Read now, since the click count is static and earlier tests add to it.
        int count = game.CountItem, clicks = SoundController.Sound.timesPlayed;
        GameObject piece = Obj("insert1"), place = Obj("place1"), other = Obj("insert2");
        AudioSource put = Obj("put").GetComponent<AudioSource>();

        // A wrong outline: the piece returns to its start, nothing is placed and put stays silent.
        Scenes.Drag(other, place);
        Assert.Equal(new Vector3(-1.5f, 3, 0), other.transform.position);
        Assert.Equal(new Vector3(0.7f, 0.7f, 1), other.transform.localScale);
        Assert.Equal(count, game.CountItem);
        Assert.Equal(0, put.timesPlayed);
        Assert.Equal(clicks + 1, SoundController.Sound.timesPlayed);

        // Its own outline: the piece snaps onto it, the outline is deactivated, one fewer piece
        // remains and put plays once.
        Scenes.Drag(piece, place);
        Assert.Equal(place.transform.position, piece.transform.position);
        Assert.False(place.activeSelf);
        Assert.Equal(count - 1, game.CountItem);
        Assert.Equal(1, put.timesPlayed);

        // A placed piece stays locked on its outline when dragged elsewhere.
        Scenes.Drag(piece, other);
        Assert.Equal(place.transform.position, piece.transform.position);
        Assert.Equal(count - 1, game.CountItem);
        Assert.Equal(clicks + 2, SoundController.Sound.timesPlayed);
    }

    [Fact]
    public void TheLastPieceWinsThenDealsANewLevelAndShowsAnAdAfterFourSeconds()
    {
        Scenes.Splash();
        Game_2_Controller game = Scenes.Game2();
        int shown = InterstitialAd.Shown;
        // Each piece i goes onto place i, its own outline, so every drag places.
        for (int i = game.CountItem; i >= 1; i--) Scenes.Drag(Obj("insert" + i), Obj("place" + i));
        Assert.Equal(1, Obj("win").GetComponent<AudioSource>().timesPlayed);
        Assert.Equal(1, Obj("ParticleSystem").GetComponent<ParticleSystem>().timesPlayed);
        // The last drag already waited 2 s after release, so this is 3.5 s after it: the board is
        // empty and no ad yet.
        Scenes.Wait(1.5f);
        Assert.Equal(0, game.CountItem);
        Assert.Equal(shown, InterstitialAd.Shown);
        // At 4.5 s after the last release a new level is dealt and one ad has been shown.
        Scenes.Wait(1);
        Assert.InRange(game.CountItem, 2, 4);
        Assert.True(Obj("place1").activeSelf);
        Assert.Equal(shown + 1, InterstitialAd.Shown);
    }

    [Fact]
    public void BackAndEscapeLoadTheMenuWithTheNextAd()
    {
        Scenes.Splash();
        int loaded = InterstitialAd.Loaded, shown = InterstitialAd.Shown;
        // PrivScen is called directly, with no frame, and must already have loaded Menu, shown an
        // ad and loaded the next.
        Scenes.Game2().PrivScen();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(shown + 1, InterstitialAd.Shown);
        Assert.Equal(loaded + 1, InterstitialAd.Loaded);
        // Every object of Game 2 is gone; only the lasting ones remain.
        Assert.All(Engine.objects, g => Assert.Contains(g.name, Lasting));

        Scenes.Game2();
        // Escape goes through a frame, and again loads a fresh ad.
        Scenes.Escape();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(loaded + 2, InterstitialAd.Loaded);
        Assert.All(Engine.objects, g => Assert.Contains(g.name, Lasting));
    }

    [Fact]
    public void MusicPlaysAndPauses()
    {
        Scenes.Splash();
        MusicController music = Obj("Music").GetComponent<MusicController>();
        // Called directly, without frames.
        music.mPlay();
        Assert.False(MusicController.IsStop);
        Assert.True(Obj("Music").GetComponent<AudioSource>().isPlaying);
        music.mPause();
        Assert.True(MusicController.IsStop);
        Assert.False(Obj("Music").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SoundOffSilencesClickPutAndWin()
    {
        Scenes.Splash();
        Game_2_Controller game = Scenes.Game2();
        SoundController sound = Obj("Sound").GetComponent<SoundController>();
        int clicks = SoundController.Sound.timesPlayed;
        // Restored in finally below, since later tests count clicks and would fail with sound left
        // off.
        sound.Volume = 0;
        try
        {
            for (int i = game.CountItem; i >= 1; i--) Scenes.Drag(Obj("insert" + i), Obj("place" + i));
            Assert.Equal(0, game.CountItem);
            Assert.Equal(clicks, SoundController.Sound.timesPlayed);
            Assert.Equal(0, Obj("put").GetComponent<AudioSource>().timesPlayed);
            Assert.Equal(0, Obj("win").GetComponent<AudioSource>().timesPlayed);
        }
        finally
        {
            sound.Volume = 1;
        }
    }

    [Fact]
    public void OnlyTwoLastingObjectsAreKeptAndTheAdManagerLasts()
    {
        Scenes.Splash();
        // A third object that asks to be kept, after the two kept by Splash; after one frame it
        // must be gone while all three lasting names remain findable.
        var third = new GameObject("third");
        third.AddComponent<dontdestroyonload>();
        Engine.Frame();
        Assert.DoesNotContain(third, Engine.objects);
        Assert.All(Lasting, name => Assert.NotNull(GameObject.Find(name)));
    }
}
