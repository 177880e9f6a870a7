// One test a job (J1..J22 of JOBS.md), each played through the example's scene and host as a player would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Form = FigureGroup.FigureForm;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share static engine state, such as PlayerPrefs, Application.openedURLs and the billing
/// and ads clients, which is why the assembly attribute above runs them one at a time. Each test
/// starts from Boot.
/// </summary>
public class JobTests
{
    // ------------------------------------------------------------ helpers

    // A fresh scene (seed 1) whose PlayerPrefs start with the given keys, as a saved prefs file would.
    internal static Host Boot(params (string key, object value)[] prefs)
    {
        // Every Boot rewrites the same temporary file, so a test starts with exactly the keys it
        // lists. A pair whose value is an int is written with the int type and any other value as
        // a string, in the same tab-separated line format that the PlayerPrefs stub reads.
        string file = Path.Combine(Path.GetTempPath(), "JobTests.prefs");
        File.WriteAllLines(file, prefs.Select(p => p.key + "\t" + (p.value is int ? "int" : "string") + "\t" + p.value));
        return new Host(Scene.Build(1, file));
    }

    // Levels 1..count of a pack saved with the given stars.
    static IEnumerable<(string, object)> Stars(string pack, int count, int each) =>
        Enumerable.Range(1, count).Select(i => (pack + i, (object)each));

    /// <summary>
    /// Walks the menus as a player would: Play opens the pack menu, the pack name opens that pack's
    /// level selection, and the level command starts the level. The host's text after that last
    /// step is returned.
    /// </summary>
    static string Open(Host h, string pack, int level)
    {
        h.Do("tap Play");
        h.Do("tap " + pack);
        return h.Do("level " + level);
    }

    /// <summary>
    /// Any name other than left or bottom gives the right piece.
    /// </summary>
    static FigureGroup Piece(Scene s, string which) => which == "left" ? s.left : which == "bottom" ? s.bottom : s.right;

    // The first field cell (row by row from the bottom) where the piece fits and `want` agrees.
    static (int x, int y) Fit(Scene s, FigureGroup g, Func<int, int, bool> want = null)
    {
        // The field is treated as square, so GetLength(0) bounds both x and y. Piece cells are
        // offsets from the anchor cell (x, y), and a piece fits where every offset lands inside
        // the field on a cell that is not busy.
        NodeElement[,] m = s.generator.mapNodes;
        int n = m.GetLength(0);
        for (int y = 0; y < n; y++)
            for (int x = 0; x < n; x++)
                if (g.listPosFigureElements.All(c => x + c.x >= 0 && x + c.x < n && y + c.y >= 0 && y + c.y < n && !m[x + c.x, y + c.y].isBusy)
                    && (want == null || want(x, y)))
                    return (x, y);
        // Throwing makes a test whose setup leaves no room fail at this point, instead of dragging
        // the piece to a made-up cell.
        throw new InvalidOperationException("the piece fits nowhere");
    }

    static string Place(Host h, string which)
    {
        // The drag is given the anchor cell that Fit tested, so the drop lands exactly where the
        // fit was checked.
        var (x, y) = Fit(h.scene, Piece(h.scene, which));
        return h.Do($"drag {which} {x} {y}");
    }

    static void Fill(NodeElement node)
    {
        // Marks a cell as taken with no piece behind it, which lets a test build a nearly full
        // field or a nearly full column.
        node.isBusy = true;
        node.SetColor(MapCore.ColorNode.LIME);
    }

    internal static void SetForm(FigureGroup g, Form form)
    {
        // The current form is cleared before the given one is built, so a test can force a known
        // shape on a piece.
        g.ClearForm();
        g.InitFigure(form);
    }

    static string Typed(Host h, string line)
    {
        // Types a console line and then presses Return to run it; the host's text after Return is
        // returned.
        h.Do("type " + line);
        return h.Do("key Return");
    }

    /// <summary>
    /// Invariant culture keeps the decimal point a dot on any machine locale, so a quarter prints
    /// as 0.25 and never 0,25, with the two decimals the host prints.
    /// </summary>
    static string Progress(float p) => "progress " + p.ToString("0.00", CultureInfo.InvariantCulture);

    // ------------------------------------------------------------ the jobs

    [Fact]
    public void J01_Start_ShowsMainMenuWithSavedBestScore()
    {
        Host h = Boot(("BestScore", 42));
        // The saved best score of 42 must already be in the header on the first screen, before any
        // tap.
        Assert.StartsWith("state: MainMenu | panels: Menu | header: best 42\n", h.Do("screen"));
    }

    [Fact]
    public void J02_PackMenu_ShowsPackStarsArcadeStarsAndUnlocksArcadeAt400()
    {
        // RegularPack gives 100 levels × 2 = 200 stars and ManiaPack gives 99 × 2 + 1 = 199, for
        // 399 in all. That is one short of 400, so Arcade shows as locked and tapping it leaves
        // the pack menu in place.
        Host h = Boot(Stars("RegularPack", 100, 2).Concat(Stars("ManiaPack", 99, 2)).Append(("ManiaPack100", 1)).Append(("BestScore", 42)).ToArray());
        string screen = h.Do("tap Play");
        Assert.StartsWith("state: SelectionPackMenu | panels: Menu | header: best 42, stars 399\n", screen);
        Assert.Contains("packs: RegularPack 200/150 | ManiaPack 199/150 | Arcade 399/400 locked", screen);
        Assert.StartsWith("state: SelectionPackMenu |", h.Do("tap Arcade"));

        h.Do("tap Back");
        // Raising ManiaPack100 from 1 star to 2 makes 200 + 200 = 400, which meets the Arcade
        // threshold. The menu is then opened again so that it reads the new total.
        PlayerPrefs.SetInt("ManiaPack100", 2);
        screen = h.Do("tap Play");
        Assert.Contains("header: best 42, stars 400\n", screen);
        Assert.Contains("packs: RegularPack 200/150 | ManiaPack 200/150 | Arcade 400/400 open", screen);
    }

    [Fact]
    public void J03_LevelSelection_ShowsPackNameStarsAndAPageOfLevels()
    {
        Host h = Boot(("ManiaPack1", 3), ("ManiaPack2", 1), ("RegularPack1", 3));
        h.Do("tap Play");
        string screen = h.Do("tap ManiaPack");
        // The header counts only ManiaPack stars, 3 + 1 = 4; the 3 stars of RegularPack1 are not
        // included.
        Assert.StartsWith("state: SelectionLevelGame | panels: Menu, SelectionLeve | header: pack ManiaPack, stars 4\n", screen);
        // Levels 1 and 2 show their saved stars. Level 3 follows a starred level and shows no
        // stars, and level 4 is the first one marked L.
        Assert.Contains("page 1 of 5 (dot at 2)\n    1 ***      2 *..      3 ...      4 ... L", screen);
        Assert.Contains("   25 ... L", screen);
        // A page holds 25 level buttons, from 1 on the first line through 25 at the end.
        Assert.Equal(25, h.scene.selection.pageCenter.listButton.Count);
    }

    [Fact]
    public void J04_PageTurning_FillsPagesClosesThemByStarsAndWraps()
    {
        Host h = Boot(Stars("RegularPack", 50, 3).ToArray());
        h.Do("tap Play");
        h.Do("tap RegularPack");
        // Left from page 1 wraps round to the last page, which stays closed: 50 levels × 3 = 150
        // stars saved against 300 needed.
        string screen = h.Do("tap Left");
        Assert.Contains("page 5 of 5 (dot at 202) closed 150/300\n  101 ... L", screen);
        screen = h.Do("key D");
        Assert.Contains("page 1 of 5 (dot at 2)\n    1 ***", screen);
        // Key D turns the page like the Right button: from page 5 it wraps to page 1, then goes to
        // page 2, and the tap after that reaches page 3.
        h.Do("key D");
        screen = h.Do("tap Right");
        Assert.Contains("page 3 of 5 (dot at 102)\n   51 ...     52 ... L", screen);
        screen = h.Do("key D");
        Assert.Contains("page 4 of 5 (dot at 152) closed 150/225\n   76 ... L", screen);
        // Key A turns back one page, from the closed page 4 to page 3.
        screen = h.Do("key A");
        Assert.Contains("page 3 of 5 (dot at 102)\n", screen);
    }

    [Fact]
    public void J05_PlayLevel_OpensFieldWithWallsFrozenBlocksPiecesAndEarlierStars()
    {
        Host h = Boot(("RegularPack13", 1), ("RegularPack14", 2));   // 8|1,6 6,6|6,3|15 35 55
        Scene s = h.scene;
        // Level 14 can be opened because level 13 has a star. The header shows the two saved stars
        // of level 14 as + and starts progress at zero.
        string screen = Open(h, "RegularPack", 14);
        Assert.StartsWith("state: Game | panels: Play | header: level 14\nstars: + + . | progress 0.00", screen);
        Assert.Equal(8, s.generator.mapNodes.GetLength(0));
        // Rows print from the top, row 7 first. In row 6, W marks the walls at x 1 and 6; in row
        // 3, F marks the frozen block at x 6.
        Assert.Contains("\n 7  . . . . . . . .", screen);
        Assert.Contains("\n 6  . W . . . . W .", screen);
        Assert.Contains("\n 3  . . . . . . F .", screen);
        Assert.True(s.left.isActive && s.bottom.isActive && s.right.isActive);
    }

    [Fact]
    public void J06_PlacePiece_SnapsColoursCellsAndScores()
    {
        Host h = Boot();
        Scene s = h.scene;
        Open(h, "RegularPack", 1);
        // a click (pressed and released in one frame) lets go of the piece it pressed
        Input.mousePosition = s.camera.WorldToScreenPoint(s.left.transform.position);
        Input.SetMouseButton(0, true);
        Input.SetMouseButton(0, false);
        Engine.Frame();
        // The pointer then moves to the screen origin while a second of frames runs. The released
        // piece must be back in its slot and must not follow the pointer.
        Input.mousePosition = Vector3.zero;
        Engine.Run(1);
        Assert.Equal(s.slots[s.left], s.left.transform.position);

        // The offsets are copied before the drag, so the checks below use the form that was
        // actually placed.
        var cells = s.left.listPosFigureElements.ToList();
        var (x, y) = Fit(s, s.left);
        string screen = h.Do($"drag left {x} {y}");
        Assert.StartsWith("placed left", screen);
        Assert.Contains("WillPutOnField", screen);
        foreach (FigurePos c in cells)
        {
            NodeElement node = s.generator.mapNodes[x + c.x, y + c.y];
            Assert.True(node.isBusy);
            Assert.Equal(MapCore.ColorNode.LIME, node.colorNode);
        }
        // The score gains one point for each placed cell; a piece of 4 cells gives a score of 4.
        Assert.Equal(cells.Count, s.gameCore.score);

        // The same anchor again: the host reports that the bottom piece went back, and the piece
        // stays active in its slot.
        Assert.Contains("it went back", h.Do($"drag bottom {x} {y}"));   // a miss
        Assert.True(s.bottom.isActive);
        Assert.Equal(s.slots[s.bottom], s.bottom.transform.position);

        Assert.StartsWith("placed", Place(h, "bottom"));
        Assert.False(s.bottom.isActive);
        Assert.StartsWith("placed", Place(h, "right"));
        Assert.True(s.left.isActive && s.bottom.isActive && s.right.isActive);   // a new set
    }

    [Fact]
    public void J07_ClearLines_ClearsFullColumnKeepsWallSmashesFrozenAndScores()
    {
        Host h = Boot(("RegularPack13", 1));   // level 14: walls 1,6 6,6, frozen 6,3
        Scene s = h.scene;
        Open(h, "RegularPack", 14);
        NodeElement[,] m = s.generator.mapNodes;
        var cells = s.left.listPosFigureElements.ToList();
        // The anchor is chosen so that at least one of the piece's cells lands in column 6.
        var (x, y) = Fit(s, s.left, (a, b) => cells.Any(c => a + c.x == 6));
        // Fills every free cell of column 6 that the piece will not cover, so the drop completes
        // the column. The wall at 6,6 and the frozen block at 6,3 are already busy.
        for (int j = 0; j < 8; j++)
            if (!m[6, j].isBusy && !cells.Any(c => x + c.x == 6 && y + c.y == j))
                Fill(m[6, j]);

        h.Do($"drag left {x} {y}");
        Assert.Equal(cells.Count + 7, s.gameCore.score);   // the piece and the 7 cleared cells
        for (int j = 0; j < 8; j++)
            Assert.Equal(j == 6, m[6, j].isBusy);
        Assert.True(m[6, 6].CompareTag("Walls"));
        Assert.False(m[6, 3].isFrozen);
        // The animator stub records every trigger name, so this shows that the score effect was
        // told to play Update.
        Assert.Contains("Update", s.effectsScore.animator.triggers);
        // the smashed block was counted: all stars now end the level
        Assert.StartsWith("state: GameOver | panels: Play, LevelComplete", h.Do("key Space"));
    }

    [Fact]
    public void J08_Progress_StarsFollowScoreAndVictorySavesStarsAndUnlocksNext()
    {
        Host h = Boot();   // level 1: stars at 10 25 40
        Scene s = h.scene;
        Open(h, "RegularPack", 1);
        int count = s.left.listPosFigureElements.Count;
        // Progress is the score over the third star's 40 points. A 4-cell piece gives 4/40 = 0.10,
        // which is still below the first star at 10.
        Assert.Contains("stars: . . . | " + Progress(count / 40f), Place(h, "left"));
        // BackQuote opens the console, which Typed then uses.
        h.Do("key BackQuote");
        // The console score command adds to the score: count + (10 − count) = 10, exactly the
        // first star, and 10/40 = 0.25.
        Assert.Contains("stars: * . . | " + Progress(0.25f), Typed(h, "score " + (10 - count)));

        // Key Z raises the score well past the third star at 40, so the level ends as won, with
        // progress capped at 1.00.
        string screen = h.Do("key Z");
        Assert.StartsWith("state: GameOver | panels: Play, LevelComplete", screen);
        Assert.Contains("stars: * * * | progress 1.00 | rotations + (none left) | end panel: TitleLevelComplete * * *", screen);
        Assert.Equal(3, PlayerPrefs.GetInt("RegularPack1"));
        h.Do("tap Restart");
        // Three stars on level 1 remove the L from level 2, while level 3 still shows it.
        Assert.Contains("    1 ***      2 ...      3 ... L", h.Do("tap Back"));
    }

    [Fact]
    public void J09_OutOfMoves_MissingRotationsPanelThenGameOverAtZeroStars()
    {
        Host h = Boot();
        Scene s = h.scene;
        Open(h, "RegularPack", 1);
        // Every cell taken but one a row and column (no two side by side), the pair 0,0-0,1 and 7,0;
        // a dot to place, and two horizontal twos that fit only turned upright.
        void Prepare()
        {
            // free[x] is the empty row of column x. Neighbouring columns differ by at least two
            // rows (6 to 1 differs by five), so the field has no two empty cells side by side in a
            // row.
            int[] free = { 0, 2, 4, 6, 1, 3, 5, 7 };
            for (int x = 0; x < 8; x++)
                for (int y = 0; y < 8; y++)
                    if (free[x] != y && !(x == 0 && y == 1) && !(x == 7 && y == 0))
                        Fill(s.generator.mapNodes[x, y]);
            SetForm(s.left, Form.DOT);
            SetForm(s.bottom, Form.LINE_2_HORISONTAL);
            SetForm(s.right, Form.LINE_2_HORISONTAL);
        }

        Prepare();
        // The dot fills 7,0, which leaves only the upright pair 0,0–0,1. A horizontal two can take
        // that pair only when turned, and a fresh boot has no rotations, so the missing-rotations
        // panel opens.
        Assert.Contains("panels: Play, MissingRotations |", h.Do("drag left 7 0"));
        // Declining on that panel ends the game with no stars.
        string screen = h.Do("tap MissingGameOver");
        Assert.StartsWith("state: GameOver | panels: Play, LevelComplete |", screen);
        Assert.Contains("end panel: TitleGameOver . . .", screen);

        h.Do("tap Restart");
        Prepare();
        // The dot breaks up the upright pair, so neither two fits in either form and the game ends
        // at once without the panel.
        screen = h.Do("drag left 0 1");   // now the twos fit in no form
        // The first line of the reply reports the drop, and the screen starts on the second line.
        Assert.StartsWith("state: GameOver | panels: Play, LevelComplete |", screen.Split('\n')[1]);
        Assert.Contains("end panel: TitleGameOver . . .", screen);
    }

    [Fact]
    public void J10_Rotate_TurnsPiecesCountsDownSavesAndOpensShopAtZero()
    {
        Host h = Boot(("Rotations", 2));
        Scene s = h.scene;
        Assert.Contains("rotations 2\n", Open(h, "RegularPack", 1));
        FigureGroup[] pieces = { s.left, s.bottom, s.right };
        // The expected form for each piece after a turn; a piece whose next form is NONE keeps its
        // current form.
        var next = pieces.Select(g => g.nextRotateForm == Form.NONE ? Host.FormName(g) : g.nextRotateForm.ToString()).ToList();

        // One tap turns all three pieces, costs one rotation and saves the new count at once.
        Assert.Contains("rotations 1\n", h.Do("tap Rotate"));
        Assert.Equal(next, pieces.Select(Host.FormName).ToList());
        Assert.Equal(1, PlayerPrefs.GetInt("Rotations"));
        Assert.Contains("rotations + (none left)\n", h.Do("tap Rotate"));
        Assert.Equal(0, PlayerPrefs.GetInt("Rotations"));
        // A tap with no rotations left opens the shop from the game.
        Assert.StartsWith("state: ShopGame | panels: Shop |", h.Do("tap Rotate"));
    }

    [Fact]
    public void J11_RestartNextPrevious_FollowStarsAndPackThresholds()
    {
        Host h = Boot(Stars("RegularPack", 49, 3).Append(("RegularPack50", 2)).ToArray());   // 149 stars
        h.Do("tap Play");
        h.Do("tap RegularPack");
        h.Do("tap Right");
        Assert.Contains("header: level 50\n", h.Do("level 50"));
        Assert.Contains("header: level 50\n", h.Do("tap Right"));   // the pack lacks 150 stars
        // Level 50 now has 3 stars, which brings the pack to 150 stars, so Right can move past
        // level 50.
        PlayerPrefs.SetInt("RegularPack50", 3);
        Assert.Contains("header: level 51\n", h.Do("tap Right"));
        Assert.Contains("header: level 51\n", h.Do("tap Right"));   // level 51 has no star
        Assert.Contains("header: level 50\n", h.Do("tap Left"));

        // Key X ends the game. Each end-panel button is then tried from a fresh end: Restart
        // replays level 50, Next goes on to 51, and Back stays on 51.
        h.Do("key X");
        Assert.StartsWith("state: Game | panels: Play | header: level 50\n", h.Do("tap Restart"));
        h.Do("key X");
        Assert.StartsWith("state: Game | panels: Play | header: level 51\n", h.Do("tap Next"));
        h.Do("key X");
        Assert.StartsWith("state: Game | panels: Play | header: level 51\n", h.Do("tap Back"));
    }

    [Fact]
    public void J12_Arcade_OpensAt400PlaysLargestFieldSavesBestAndSubmitsIt()
    {
        // 100 × 2 + 100 × 2 = 400 stars, so Arcade opens at once.
        Host h = Boot(Stars("RegularPack", 100, 2).Concat(Stars("ManiaPack", 100, 2)).Append(("BestScore", 50)).ToArray());
        Scene s = h.scene;
        h.Do("tap Play");
        string screen = h.Do("tap Arcade");
        Assert.StartsWith("state: Game | panels: Play | header: score 0\narcade", screen);
        // Arcade plays a 10 × 10 field that starts with no busy cells.
        Assert.Equal(10, s.generator.mapNodes.GetLength(0));
        Assert.DoesNotContain(s.generator.mapNodes.Cast<NodeElement>(), n => n.isBusy);

        // A score of 100 beats the saved best of 50 and is saved at once.
        Assert.Contains("header: score 100\n", h.Do("key Z"));
        Assert.Equal(100, PlayerPrefs.GetInt("BestScore"));
        // In arcade, key X ends the game with the GameOver panel instead of LevelComplete.
        Assert.StartsWith("state: GameOver | panels: Play, GameOver |", h.Do("key X"));
        string restarted = h.Do("tap Restart");
        Assert.Contains("submitted leaderboard_best_scores 100", restarted);
        Assert.Equal(10, s.generator.mapNodes.GetLength(0));
        Assert.StartsWith("state: SelectionPackMenu | panels: Menu | header: best 100,", h.Do("tap Back"));
        // Checked last: the restart text that was kept from earlier must show a fresh arcade game.
        Assert.StartsWith("state: Game | panels: Play | header: score 0\narcade", restarted);
    }

    [Fact]
    public void J13_Shop_ShowsUninstalledGamePaidPurchasesGrantAndCloseRestoresGame()
    {
        Host h = Boot();
        Scene s = h.scene;
        // Two of the advertised games are marked as installed, so the shop has to offer a game
        // that is not installed.
        AndroidDevice.Install("com.AldaNex.ZombieBlast");
        AndroidDevice.Install("com.AlriTix.CyberDots");
        Assert.StartsWith("state: ShopMMenu | panels: Menu, Shop |", h.Do("tap Shop"));
        Assert.Contains("shop game: ZigZag", h.Do("screen"));
        // Without PayNextPurchaseForTest the billing client is only asked, and no rotations are
        // granted.
        Assert.Contains("billing asked for pay_1", h.Do("tap Buy1"));   // unpaid
        Assert.Equal(0, s.gameCore.rotation);
        int[] grant = { 200, 500, 700, 1000 };
        int total = 0;
        // Each paid pack adds to the saved rotations, which run to 200, 700, 1400 and then 2400.
        for (int i = 0; i < 4; i++)
        {
            AndroidInAppPurchaseManager.Client.PayNextPurchaseForTest();
            h.Do("tap Buy" + (i + 1));
            total += grant[i];
            Assert.Equal(total, PlayerPrefs.GetInt("Rotations"));
        }
        AndroidInAppPurchaseManager.Client.PayNextPurchaseForTest();
        h.Do("tap RemoveAds");
        Assert.StartsWith("state: MainMenu | panels: Menu |", h.Do("tap CloseShop"));

        string screen = Open(h, "RegularPack", 1);
        Assert.Contains("rotations 2400\n", screen);
        Assert.Contains("banner hidden", screen);   // remove_ads ended the ads
        var forms = new[] { s.left, s.bottom, s.right }.Select(Host.FormName).ToList();
        // Opening and closing the shop in the middle of a game must leave the field size, cell
        // opacity, piece forms and slot positions as they were.
        Assert.StartsWith("state: ShopGame | panels: Shop |", h.Do("tap GameShop"));
        Assert.StartsWith("state: Game | panels: Play |", h.Do("tap CloseShop"));
        // 8 cells × 51.9 = 415.2 wide; the precision argument compares to one decimal place.
        Assert.Equal(8 * 51.9f, s.playingField.rectTr_PlayingField.sizeDelta.x, 1);
        Assert.Equal(1f, s.generator.mapNodes[0, 0].GetComponent<SpriteRenderer>().color.a, 2);
        Assert.Equal(forms, new[] { s.left, s.bottom, s.right }.Select(Host.FormName).ToList());
        Assert.Equal(s.slots[s.right], s.right.transform.position);
    }

    [Fact]
    public void J14_Ads_BannerAtStartInterstitialAtThirdEndThenEverySecondNoneAfterRemoveAds()
    {
        Host h = Boot();
        AndroidAdMobController ads = AndroidAdMob.Client;
        Assert.Contains("banner shown", Open(h, "RegularPack", 1));
        // Interstitials shown after each of five ends: none until the third end, then one more at
        // every second end, reaching 2 at the fifth.
        int[] shown = { 0, 0, 1, 1, 2 };
        foreach (int n in shown)
        {
            h.Do("key X");
            Assert.Equal(n, ads.interstitialsShown);
            Assert.Contains("banner shown", h.Do("tap Restart"));
        }
        // Once remove_ads has been bought, two more ends show no interstitial, so the count stays
        // at 2.
        h.Do("tap GameShop");
        AndroidInAppPurchaseManager.Client.PayNextPurchaseForTest();
        h.Do("tap RemoveAds");
        h.Do("tap CloseShop");
        h.Do("key X");
        h.Do("tap Restart");
        h.Do("key X");
        Assert.Equal(2, ads.interstitialsShown);
    }

    [Fact]
    public void J15_Leaderboard_ConnectsThenShowsAndShowsAtOnceWhenConnected()
    {
        Host h = Boot();
        GooglePlayManager games = SA_Singleton<GooglePlayManager>.Instance;
        // The first tap has to connect to the games service before it shows the leaderboard.
        h.Do("tap Leaderboard");
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
        Assert.False(string.IsNullOrEmpty(games.shownLeaderBoard));
        // Clearing the shown name proves that the second tap, made while already connected, shows
        // the leaderboard again.
        games.shownLeaderBoard = null;
        h.Do("tap Leaderboard");
        Assert.False(string.IsNullOrEmpty(games.shownLeaderBoard));
    }

    [Fact]
    public void J16_Bonus_OpensStoreRemembersGameAndGrants100RotationsOnceInstalled()
    {
        Host h = Boot();
        Scene s = h.scene;
        h.Do("tap Shop");
        BonusInstalledGame bonus = s.menu.bonusInstalledGame;
        // The advertised game is the list entry whose icon is on the bonus button.
        string pkg = bonus.ListGame.First(g => g.IconGame == bonus.IconGame.sprite).idURLGame;
        h.Do("tap Bonus");
        Assert.Equal("market://details?id=" + pkg, Application.openedURLs.Last());
        Assert.Equal(pkg, PlayerPrefs.GetString("bonusInstalledGame"));

        // The remembered game is installed and the shop is closed; the next level opened grants
        // the 100 rotations.
        h.Do("install " + pkg);
        h.Do("tap CloseShop");
        Assert.Contains("rotations 100\n", Open(h, "RegularPack", 1));
        Assert.Equal(100, PlayerPrefs.GetInt("Rotations"));
        // Restarting the level grants nothing more, so the count stays at 100.
        h.Do("key X");
        Assert.Contains("rotations 100\n", h.Do("tap Restart"));
        Assert.Equal(100, PlayerPrefs.GetInt("Rotations"));
    }

    [Fact]
    public void J17_Sound_ButtonTogglesVolumeAndSpritesAndButtonsPlaySound()
    {
        Host h = Boot();
        string screen = h.Do("tap Sound");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Contains("sound off (SoundOff)", screen);
        // The AudioSource stub records clips whatever the volume, so the button sound is listed
        // even as the sound goes off.
        Assert.Contains("sounds: Button", screen);
        screen = h.Do("tap Sound");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Contains("sound on (SoundOn)", screen);
        Assert.Contains("sounds: Button", h.Do("tap Play"));
    }

    [Fact]
    public void J18_BackAndEscape_StepBackFromEachStateAndQuitOnMainMenu()
    {
        Host h = Boot();
        h.Do("tap Play");
        // Escape from the pack menu returns to the main menu and does not quit.
        Assert.StartsWith("state: MainMenu |", h.Do("key Escape"));
        Assert.False(Application.quitRequested);
        h.Do("tap Play");
        h.Do("tap RegularPack");
        Assert.StartsWith("state: SelectionPackMenu |", h.Do("tap Back"));
        h.Do("tap RegularPack");
        h.Do("level 1");
        // Leaving a level by Escape also empties the field, so mapNodes has no cells.
        Assert.StartsWith("state: SelectionLevelGame | panels: Menu, SelectionLeve |", h.Do("key Escape"));
        Assert.Equal(0, h.scene.generator.mapNodes.Length);
        h.Do("level 1");
        h.Do("key X");
        Assert.StartsWith("state: Game | panels: Play |", h.Do("key Escape"));   // the end panel restarts
        h.Do("tap GameShop");
        Assert.StartsWith("state: Game | panels: Play |", h.Do("key Escape"));   // the shop closes
        // Three Escapes from the game step back through level selection and the pack menu to the
        // main menu.
        h.Do("key Escape");
        h.Do("key Escape");
        Assert.StartsWith("state: MainMenu |", h.Do("key Escape"));
        h.Do("tap Shop");
        // Escape on the main menu with the shop open only closes the shop.
        Assert.StartsWith("state: MainMenu |", h.Do("key Escape"));
        Assert.False(Application.quitRequested);
        Assert.StartsWith("the game quit", h.Do("key Escape"));
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void J19_StoreLinks_OpenMarketUrls()
    {
        Host h = Boot();
        // Each button records its store link in order; the expected list below follows the same
        // order.
        foreach (string b in new[] { "Like", "MoreGame", "ZombieBlast", "FlowDots", "ZigZag" })
            h.Do("tap " + b);
        Assert.Equal(new[]
        {
            "market://details?id=com.AldaNex.BlockSpace",
            "market://search?q=pub:Educational games+for+babies+from+AlriTix",
            "market://details?id=com.AldaNex.ZombieBlast",
            "market://details?id=com.AlriTix.CyberDots",
            "market://details?id=com.AlriTix.ZigZagPortal",
        }, Application.openedURLs);
    }

    [Fact]
    public void J20_Console_ShowsLogsRunsCommandsClearsAndReportsErrors()
    {
        Host h = Boot();
        Assert.Contains("console:", h.Do("key BackQuote"));
        // A warning logged while the console is open is shown in yellow.
        Debug.LogWarning("careful");
        string screen = Typed(h, "log hello");
        // Lines appear in the order they were raised: the warning, then the output of the log
        // command, then the typed command echoed in green.
        Assert.Contains("[yellow] careful\n  [white] hello\n  [green] log hello\n", screen);
        Typed(h, "score 7");
        Assert.Equal(7, h.scene.gameCore.score);
        // An unknown command is reported in red as an error.
        Assert.Contains("[red] Error: nothing here", Typed(h, "nothing here"));
        screen = Typed(h, "cls");
        Assert.DoesNotContain("hello", screen);
        Assert.DoesNotContain("Error", screen);
        // A second BackQuote closes the console.
        Assert.DoesNotContain("console:", h.Do("key BackQuote"));
    }

    [Fact]
    public void J21_CheatKeys_AddPointsAndEndTheGame()
    {
        Host h = Boot(("RegularPack9", 1));   // level 10 has a frozen block, so full stars alone do not end it
        Scene s = h.scene;
        Open(h, "RegularPack", 10);
        h.Do("key Z");
        Assert.Equal(100, s.gameCore.score);
        // Key Space adds 1000, taking the score from 100 to 1100. All three stars are lit, but the
        // frozen block keeps the game running.
        string screen = h.Do("key Space");
        Assert.Equal(1100, s.gameCore.score);
        Assert.StartsWith("state: Game | panels: Play |", screen);
        Assert.Contains("stars: * * *", screen);
        Assert.StartsWith("state: GameOver | panels: Play, LevelComplete |", h.Do("key X"));
    }

    [Fact]
    public void J22_SceneHelpers_DigitsPressFeedbackEffectsScaleAndPlacement()
    {
        Host h = Boot();
        Scene s = h.scene;
        NumberLabel label = s.menu.LabelHeader.Number_BestScore;
        // After 1205, a shorter number must not keep old digits: the header reads 7, not 1207.
        label.SetNumber(1205);
        Assert.Contains("header: best 1205\n", h.Do("screen"));
        label.SetNumber(7);
        Assert.Contains("header: best 7\n", h.Do("screen"));

        RectTransform play = s.Button("Play").go.GetComponent<RectTransform>();
        ButtonSize size = play.GetComponent<ButtonSize>();
        // A press scales the button to 0.9 and a release brings it back to 1. Between the press
        // and the end of this block, two Button sounds are played.
        size.OnPointerDown(null);
        Assert.Equal(0.9f, play.localScale.x, 3);
        int sounds = s.audio.played.Count;
        size.OnPointerUp(null);
        Assert.Equal(1f, play.localScale.x, 3);
        HeaderLightButton light = s.Button("Sound").go.GetComponent<HeaderLightButton>();
        light.OnPointerDown(null);
        Assert.True(light.objectLight.activeSelf);
        light.OnPointerUp(null);
        Assert.False(light.objectLight.activeSelf);
        Assert.Equal(new[] { "Button", "Button" }, s.audio.played.Skip(sounds).Select(c => c.name));

        // Counts the scene's objects by name, clones included.
        int Alive(string name) => Engine.objects.Count(o => o.name == name);
        // After one frame, two score effects, one node effect and one energy effect exist; three
        // seconds later all of them have removed themselves.
        s.effectsScore.ScoreUpdate(true);
        s.gameCore.NodeEffect(Vector3.zero);
        Engine.Frame();
        Assert.Equal(2, Alive("ScoreEffect(Clone)"));
        Assert.Equal(1, Alive("NodeEffect(Clone)"));
        Assert.Equal(1, Alive("EnergyUp(Clone)"));
        Engine.Run(3f);
        Assert.Equal(0, Alive("ScoreEffect(Clone)") + Alive("NodeEffect(Clone)") + Alive("EnergyUp(Clone)"));

        s.menu.mp_Shop.SetActive(true);
        // HideShop turns the shop panel off again.
        s.animations.HideShop();
        Assert.False(s.menu.mp_Shop.activeSelf);
        Assert.Equal(0.864f, s.logoScale.transform.localScale.x, 3);   // 40% of 1080 px over 500 px
        Vector3 anchor = s.bannerAnchor.transform.position;   // lower middle: 0,-5 on the camera
        Assert.Equal(0f, anchor.x, 3);
        Assert.Equal(-5f, anchor.y, 3);
    }
}
