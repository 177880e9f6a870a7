// The rules, branches and error paths the jobs rest on, one group a test, through the example's scene.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Form = FigureGroup.FigureForm;

/// <summary>
/// Each test boots a Host through JobTests.Boot and drives it two ways: with text commands to Do,
/// which return the rendered screen, and with direct calls on scene objects. Its checks read the
/// scene's fields, the screen text and PlayerPrefs.
/// </summary>
public class RuleTests
{
    // ---------------------------------------------------------------- helpers

    // Starts level id of RegularPack through the menus (the level button on page 1, else GoToGame).
    static Host InLevel(int id, Host h = null)
    {
        // Callers pass their own host when PlayerPrefs, shop steps or boot values must be set
        // before the level starts; otherwise a fresh host is booted here.
        h = h ?? JobTests.Boot();
        h.Do("tap Play");
        h.Do("tap RegularPack");
        // Only level 1 is reached by the level command. Any other id goes straight through
        // GoToGame, and the host then waits 1.5 before the test carries on.
        if (id == 1) h.Do("level 1");
        else { h.scene.menu.GoToGame(id); h.Do("wait 1.5"); }
        return h;
    }

    // The pack's stars from level 1 on, three a level, the rest on the last one.
    static void PackStars(int total, string pack = "RegularPack")
    {
        // Each pass stores min(3, total) under pack name plus id. For example, 7 writes
        // RegularPack1=3, RegularPack2=3 and RegularPack3=1, then stops because total drops to -2.
        // A total of 0 writes nothing, and levels past the last one written keep their old values.
        for (int id = 1; total > 0; id++, total -= 3)
            PlayerPrefs.SetInt(pack + id, Math.Min(3, total));
    }

    static void Busy(GeneratorMap gen, Func<int, int, bool> busy)
    {
        // Only the first dimension is read and used for both axes, so this assumes a square map.
        // Every cell's isBusy is overwritten, not just the ones the predicate marks busy.
        int n = gen.mapNodes.GetLength(0);
        for (int x = 0; x < n; x++)
            for (int y = 0; y < n; y++)
                gen.mapNodes[x, y].isBusy = busy(x, y);
    }

    /// <summary>
    /// First throws when no line starts with the prefix, which fails the test rather than returning
    /// null.
    /// </summary>
    static string Line(string screen, string start) => screen.Split('\n').First(l => l.StartsWith(start));

    // ---------------------------------------------------------------- 1. lines and clearing

    [Fact]
    public void LineChecksAndClearing_WallsCountAsFull_FrozenSmashedForVictory_EachCellOnce()
    {
        Host h = InLevel(14);   // 8x8, walls (1,6) (6,6), a frozen block (6,3), stars 15 35 55
        GeneratorMap gen = h.scene.generator;
        NodeElement[,] m = gen.mapNodes;
        // As the following asserts show, ChackLineOrRowComplete returns 0 when neither line
        // through the cell is full, 1 for a full row, 2 for a full column and 3 for both.
        Assert.Equal(0, gen.ChackLineOrRowComplete(3, 6));
        // This fills all of row 6, including the two wall cells that are already busy.
        for (int x = 0; x < 8; x++) m[x, 6].isBusy = true;
        Assert.Equal(1, gen.ChackLineOrRowComplete(3, 6));
        for (int y = 0; y < 8; y++) m[6, y].isBusy = true;
        // At (6,0) only column 6 is full, which gives 2. At (6,6) row 6 and column 6 meet, which
        // gives 3.
        Assert.Equal(2, gen.ChackLineOrRowComplete(6, 0));
        Assert.Equal(3, gen.ChackLineOrRowComplete(6, 6));

        // With no positions, nothing is cleared and the result is false.
        Assert.False(gen.RowOrLineComplete(new List<FigurePos>(), new List<FigurePos>()));
        h.scene.gameCore.ScoreToAdd(55);   // three stars, the frozen block still there: no victory
        Assert.False(h.scene.menu.mp_LevelComplete.activeSelf);
        // Reaching three stars while blocked writes no stars for the level.
        Assert.Equal(0, PlayerPrefs.GetInt("RegularPack14"));
        // The row list names row 6 twice, and the column list names column 6 once. Row 6 still
        // clears once.
        Assert.True(gen.RowOrLineComplete(new List<FigurePos> { new FigurePos(2, 6), new FigurePos(4, 6) },
                                          new List<FigurePos> { new FigurePos(6, 2) }));
        // Row 6 has 8 cells less 2 walls, which is 6. Column 6 has 8 cells less the wall at (6,6),
        // which is 7. The frozen cell (6,3) is among the 7.
        Assert.Equal(55 + 6 + 7, h.scene.gameCore.score);   // row 6 and column 6 less the walls, each cell once
        // Cleared lines leave walls busy and still tagged Walls.
        Assert.True(m[1, 6].isBusy && m[6, 6].isBusy && m[1, 6].CompareTag("Walls") && m[6, 6].CompareTag("Walls"));
        // The frozen block loses both isFrozen and isBusy, and ordinary cells in both lines are
        // freed.
        Assert.False(m[6, 3].isFrozen || m[6, 3].isBusy || m[3, 6].isBusy || m[6, 0].isBusy);
        Assert.True(h.scene.menu.mp_LevelComplete.activeSelf);   // the smashed block counted: victory
        Assert.Equal(3, PlayerPrefs.GetInt("RegularPack14"));
    }

    // ---------------------------------------------------------------- 2. fitting

    [Fact]
    public void Drag_EdgesAndBusyCellsSendThePieceHome_AFittingCellPlacesIt()
    {
        Host h = InLevel(1);   // 8x8, empty
        Scene s = h.scene;
        JobTests.SetForm(s.left, Form.LINE_3_HORISONTAL);
        JobTests.SetForm(s.bottom, Form.LINE_3_VERTICAL);
        // This single busy cell is what blocks the last drop in the list.
        s.generator.mapNodes[5, 5].isBusy = true;
        // The three-cell lines are centred on the drop cell, as the later placement at (4,2)
        // filling x 3–5 shows. A horizontal line dropped at x=0 or x=7 would need x=-1 or x=8. A
        // vertical line at y=0 or y=7 overhangs the same way. At (4,5) the line would cover the
        // busy cell (5,5).
        foreach (var (piece, x, y) in new[] { ("left", 0, 3), ("left", 7, 3), ("bottom", 3, 0), ("bottom", 3, 7), ("left", 4, 5) })
        {
            Assert.Contains("does not fit at " + x + " " + y, h.Do($"drag {piece} {x} {y}"));
            FigureGroup g = piece == "left" ? s.left : s.bottom;
            Assert.True(g.isActive);
            // A refused piece stays active and goes back to its own slot position.
            Assert.Equal(s.slots[g], g.transform.position);
        }
        // Refused drops add no score.
        Assert.Equal(0, s.gameCore.score);
        Assert.StartsWith("placed left LINE_3_HORISONTAL at 4 2", h.Do("drag left 4 2"));
        Assert.True(s.generator.mapNodes[3, 2].isBusy && s.generator.mapNodes[4, 2].isBusy && s.generator.mapNodes[5, 2].isBusy);
        Assert.False(s.left.isActive);
        // Placing the three cells gives 3 points, and the piece becomes inactive.
        Assert.Equal(3, s.gameCore.score);
    }

    // ---------------------------------------------------------------- 3. game-over checks

    [Fact]
    public void GameOverChecks_NoActivePiece_OnlyRotatedFits_NothingFits()
    {
        Host h = InLevel(1);
        Scene s = h.scene;
        GeneratorMap gen = s.generator;
        var pieces = new[] { s.left, s.bottom, s.right };
        // All three pieces get the same corner shape, so the fit checks below depend only on the
        // board.
        foreach (FigureGroup g in pieces) JobTests.SetForm(g, Form.ANGLE_3_LEFT);
        // On an empty board the unrotated shape fits, so VerifyIdentityToGameOver reports false.
        Assert.False(gen.VerifyIdentityToGameOver());

        // With no active piece, both checks report false, so an empty hand never counts as game
        // over.
        foreach (FigureGroup g in pieces) g.isActive = false;
        Assert.False(gen.VerifyIdentityToGameOver());
        Assert.False(gen.VerifyRotateToGameOver());
        foreach (FigureGroup g in pieces) g.isActive = true;

        // free cells in the shape of ANGLE_3_RIGHT, two turns from ANGLE_3_LEFT
        Busy(gen, (x, y) => !((x == 1 && y == 1) || (x == 1 && y == 2) || (x == 2 && y == 1)));
        // Only three free cells remain, laid out as ANGLE_3_RIGHT. The unrotated shape no longer
        // fits, so the identity check is true. A rotation still fits, so the rotate check stays
        // false.
        Assert.True(gen.VerifyIdentityToGameOver());
        Assert.False(gen.VerifyRotateToGameOver());

        // That leaves two free cells, so no rotation fits either and both checks report true.
        gen.mapNodes[2, 1].isBusy = true;
        Assert.True(gen.VerifyIdentityToGameOver());
        Assert.True(gen.VerifyRotateToGameOver());
    }

    // ---------------------------------------------------------------- 4. stars, progress, victory

    [Fact]
    public void StarsAndProgressFollowTheScore_VictoryAtThreeStars()
    {
        Host h = InLevel(1);   // stars at 10 25 40
        // Progress is score divided by the last threshold, 40, shown to two places. 9/40 gives
        // 0.225, shown as 0.23. 10 reaches the first star and gives 0.25. 25/40 gives 0.63, and
        // 39/40 gives 0.98.
        var steps = new (int add, string line)[] {
            (9, "stars: . . . | progress 0.23"), (1, "stars: * . . | progress 0.25"),
            (15, "stars: * * . | progress 0.63"), (14, "stars: * * . | progress 0.98") };
        foreach (var (add, line) in steps)
        {
            h.scene.gameCore.ScoreToAdd(add);
            Assert.StartsWith(line, Line(h.Do("screen"), "stars:"));
            // The game state holds until the third star.
            Assert.Equal(MenuCore.ApplicationState.Game, MenuCore.currentStateApp);
        }
        // The total is now 49, and progress is shown as 1.00 rather than 1.23.
        h.scene.gameCore.ScoreToAdd(10);
        Assert.StartsWith("stars: * * * | progress 1.00", Line(h.Do("screen"), "stars:"));
        Assert.Contains("end panel: TitleLevelComplete * * *", h.Do("screen"));
        // Victory stores three stars under RegularPack1.
        Assert.Equal(3, PlayerPrefs.GetInt("RegularPack1"));

        // a winning move that also clears a line is one end of a game (the second): one sound, no interstitial yet
        h.Do("tap Restart");
        // This leaves the score two points short of the third star.
        h.scene.gameCore.ScoreToAdd(38);
        // With x 3–7 of row 0 busy, the horizontal line dropped at (1,0) fills x 0–2 and completes
        // the row. That adds 3 for placing and 8 for the cleared row.
        for (int x = 3; x < 8; x++) h.scene.generator.mapNodes[x, 0].isBusy = true;
        JobTests.SetForm(h.scene.left, Form.LINE_3_HORISONTAL);
        int sounds = h.scene.audio.played.Count;
        string won = h.Do("drag left 1 0");
        Assert.Equal(38 + 3 + 8, h.scene.gameCore.score);
        // Only the sounds played after this drag are examined, and exactly one of them is the
        // GameOver clip.
        Assert.Single(h.scene.audio.played.Skip(sounds), c => c.name == "GameOver");
        Assert.DoesNotContain("interstitials", won);
        Assert.Contains("interstitials 1", h.Do("key X"));   // the third end
    }

    // ---------------------------------------------------------------- 5. locks and pages

    [Fact]
    public void LevelLocks_AndPagesClosedUnderTheirStarThresholds()
    {
        Host h = JobTests.Boot();
        Scene s = h.scene;
        PackStars(149);
        // Level 3 drops to 0, so the total falls to 146. Setting level 51 to 3 brings it back to
        // 149.
        PlayerPrefs.SetInt("RegularPack3", 0);   // level 4 locked: level 3 has no star
        PlayerPrefs.SetInt("RegularPack51", 3);  // total still 149
        h.Do("tap Play");
        h.Do("tap RegularPack");
        // Each page holds 25 buttons, so level n sits at index (n-1)%25 of the centred page. A
        // button is locked when it shows the lock sprite.
        bool Locked(int n) => s.selection.pageCenter.listButton[(n - 1) % 25].BecButton.sprite == s.menu.dataButtonSelectionLeve.BeckLockLevel;
        Assert.False(Locked(3));
        Assert.True(Locked(4));
        Assert.False(Locked(5));
        string Page(string turn) { h.Do(turn); var p = s.selection.pageCenter; return p.closedPanel.activeSelf ? p.closedPanelText.text : "open"; }
        Assert.Equal("open", Page("tap Right"));
        // Page 3 (levels 51–75) needs 150 stars and shows the current count over that threshold.
        Assert.Equal("149/150", Page("tap Right"));
        Assert.True(Locked(51));
        PlayerPrefs.SetInt("RegularPack3", 1);   // 150
        // Turning away and back reloads page 3 with the new total of 150.
        Page("tap Left");
        Assert.Equal("open", Page("tap Right"));
        Assert.False(Locked(51));
        Assert.False(Locked(52));
        // Level 52 opens because level 51 has stars. Level 53 stays locked because level 52 has
        // none.
        Assert.True(Locked(53));
        Assert.Equal("150/225", Page("tap Right"));
        // Pages 4 and 5 need 225 and 300 stars.
        Assert.Equal("150/300", Page("tap Right"));
        // This fills levels 1–75 with three stars each.
        PackStars(225);
        Assert.Equal("open", Page("tap Left"));    // page 4
        Assert.Equal("225/300", Page("tap Right"));
        PackStars(300);
        Page("tap Left");
        Assert.Equal("open", Page("tap Right"));

        // the page in front, on opening a pack, shows that pack's closed panel
        PackStars(31, "ManiaPack");
        h.Do("tap Back");
        // ManiaPack opens on that same page 5 and checks its 31 stars against 300.
        Assert.Equal("31/300", Page("tap ManiaPack"));   // page 5 kept
        h.Do("tap Back");
        Assert.Equal("open", Page("tap RegularPack"));
    }

    // ---------------------------------------------------------------- 6. next level

    [Theory]
    [InlineData(1, 0, 1)]        // no star on the level: refused
    [InlineData(49, 147, 50)]    // not a threshold level
    [InlineData(50, 149, 50)]
    [InlineData(50, 150, 51)]
    [InlineData(75, 224, 75)]
    [InlineData(75, 225, 76)]
    [InlineData(100, 299, 100)]
    [InlineData(100, 300, 101)]
    [InlineData(125, 375, 125)]  // the last level has no next
    public void NextLevel_RefusedWithoutAStarOrBelowThePackThreshold(int level, int packStars, int after)
    {
        Host h = JobTests.Boot();
        // In the data, 147 stars fill levels 1–49 completely. 149 leaves level 50 with 2 stars.
        // The pack totals 150, 225 and 300 gate the steps past levels 50, 75 and 100, and 375
        // fills all 125 levels.
        PackStars(packStars);
        InLevel(level, h);
        // In a game, Right asks for the next level. A refusal keeps the current level and header.
        h.Do("tap Right");
        Assert.Equal(after, h.scene.gameCore.currentIdLevel);
        Assert.Contains("header: level " + after, h.Do("screen"));
    }

    // ---------------------------------------------------------------- 7. rotations

    [Theory]
    [InlineData(2, 1, "rotations 1")]
    [InlineData(1, 0, "rotations + (none left)")]
    [InlineData(9999, 9999, "rotations unlimited")]
    [InlineData(0, 0, null)]     // the shop opens instead
    public void Rotate_CountsDownAndSaves_UnlimitedAt9999_ShopAtZero(int before, int after, string shown)
    {
        // The pair ("Rotations", before) is handed to Boot. The data cover 2 going to 1, 1 going
        // to 0 with the "none left" label, 9999 staying unchanged and shown as unlimited, and 0
        // opening the shop instead.
        Host h = InLevel(1, JobTests.Boot(("Rotations", before)));
        // The forms each piece should turn into are captured before the tap so they can be
        // compared with the forms afterwards.
        var next = new[] { h.scene.left, h.scene.bottom, h.scene.right }.Select(g => g.nextRotateForm).ToArray();
        string screen = h.Do("tap Rotate");
        Assert.Equal(after, h.scene.gameCore.rotation);
        Assert.Equal(after, PlayerPrefs.GetInt("Rotations"));
        if (shown == null)
        {
            Assert.Equal(MenuCore.ApplicationState.ShopGame, MenuCore.currentStateApp);
            Assert.True(h.scene.menu.mp_Shop.activeSelf);
            return;
        }
        Assert.Contains("| " + shown, screen);
        var pieces = new[] { h.scene.left, h.scene.bottom, h.scene.right };
        for (int i = 0; i < 3; i++)
            if (next[i] != Form.NONE) Assert.Equal(next[i].ToString(), Host.FormName(pieces[i]));
    }

    // ---------------------------------------------------------------- 8. ads

    [Theory]
    [InlineData(false, new[] { 0, 0, 1, 1, 2, 2, 3 })]
    [InlineData(true, new[] { 0, 0, 0, 0, 0, 0, 0 })]
    public void Interstitial_OnTheThirdEndThenEverySecond_NoneAfterRemoveAds(bool removeAds, int[] expected)
    {
        Host h = JobTests.Boot();
        if (removeAds)
        {
            h.Do("tap Shop");
            // The payment is armed before RemoveAds is tapped, so the purchase succeeds and sets
            // Ads to 1.
            AndroidInAppPurchaseManager.Client.PayNextPurchaseForTest();
            h.Do("tap RemoveAds");
            h.Do("tap CloseShop");
            Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
        }
        InLevel(1, h);
        // The banner is shown only while ads are not removed.
        Assert.Equal(!removeAds, AndroidAdMob.Client.banners.Last().IsShown);
        var seen = new List<int>();
        for (int i = 0; i < 7; i++)
        {
            // Key X ends the game, the interstitial count is read, and Restart starts the next
            // game. Without RemoveAds the counts run 0,0,1,1,2,2,3: the first interstitial comes
            // at the third end, then one at every second end after that.
            h.Do("key X");
            seen.Add(AndroidAdMob.Client.interstitialsShown);
            h.Do("tap Restart");
        }
        Assert.Equal(expected, seen);
    }

    // ---------------------------------------------------------------- 9. purchases

    [Theory]
    [InlineData("Buy1", false, 0)]
    [InlineData("Buy1", true, 200)]
    [InlineData("Buy2", true, 500)]
    [InlineData("Buy3", true, 700)]
    [InlineData("Buy4", true, 1000)]
    public void Purchase_PaidGrantsRotations_UnpaidNothing(string button, bool paid, int rotations)
    {
        Host h = InLevel(1);
        h.Do("tap GameShop");
        // Without the armed payment the purchase does not go through, and rotations stay at 0.
        if (paid) AndroidInAppPurchaseManager.Client.PayNextPurchaseForTest();
        h.Do("tap " + button);
        // The SKU is "pay_" plus everything after "Buy", so Buy3 requests pay_3.
        Assert.Equal("pay_" + button.Substring(3), AndroidInAppPurchaseManager.Client.lastRequestedSKU);
        Assert.Equal(rotations, h.scene.gameCore.rotation);
        Assert.Equal(rotations, PlayerPrefs.GetInt("Rotations"));
        // Buying rotations leaves the Ads key at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
        Assert.Contains("| rotations " + (paid ? rotations.ToString() : "+ (none left)"), h.Do("tap CloseShop"));
    }

    // ---------------------------------------------------------------- 10. promoted-game bonus

    [Theory]
    [InlineData(true, 100)]
    [InlineData(false, 0)]
    public void PromotedGameBonus_PaidOnceWhenInstalled_KeyResetEitherWay(bool install, int rotations)
    {
        Host h = JobTests.Boot();
        h.Do("tap Shop");
        h.Do("tap Bonus");
        // The Bonus tap stores a package name. "no" is the default when nothing is stored.
        string pkg = PlayerPrefs.GetString("bonusInstalledGame", "no");
        Assert.Equal("market://details?id=" + pkg, Application.openedURLs.Last());
        // Only the install command makes the bonus payable.
        if (install) h.Do("install " + pkg);
        h.Do("tap CloseShop");
        // Entering the level pays 100 rotations if the package was installed. In both cases the
        // key is reset to "no".
        InLevel(1, h);
        Assert.Equal(rotations, h.scene.gameCore.rotation);
        Assert.Equal("no", PlayerPrefs.GetString("bonusInstalledGame"));
        h.Do("key X");
        // Because the key was reset, a second start pays nothing more, and the stored Rotations
        // match the in-game count.
        h.Do("tap Restart");   // a second game start
        Assert.Equal(rotations, h.scene.gameCore.rotation);
        Assert.Equal(rotations, PlayerPrefs.GetInt("Rotations"));
    }

    // ---------------------------------------------------------------- 11. back

    [Theory]
    [InlineData(false, "tap Play", "state: MainMenu | panels: Menu", 0)]
    [InlineData(false, "tap Play;tap RegularPack", "state: SelectionPackMenu | panels: Menu", 0)]
    [InlineData(false, "tap Play;tap RegularPack;level 1", "state: SelectionLevelGame | panels: Menu, SelectionLeve", 0)]
    [InlineData(true, "tap Play;tap Arcade", "state: SelectionPackMenu | panels: Menu", 0)]
    [InlineData(false, "tap Play;tap RegularPack;level 1;key Space", "state: Game | panels: Play | header: level 1", 8)]
    [InlineData(true, "tap Play;tap Arcade;key Space;key X", "state: Game | panels: Play | header: score 0", 10)]
    [InlineData(false, "tap Shop", "state: MainMenu | panels: Menu", 0)]
    [InlineData(false, "tap Play;tap RegularPack;level 1;tap GameShop", "state: Game | panels: Play | header: level 1", 8)]
    public void Back_FromEachState(bool arcadeOpen, string commands, string expected, int field)
    {
        Host h = JobTests.Boot();
        // The Arcade cases first write 375 RegularPack stars and 27 ManiaPack stars.
        if (arcadeOpen) { PackStars(375); PackStars(27, "ManiaPack"); }
        foreach (string c in commands.Split(';')) h.Do(c);
        string screen = h.Do("tap Back");
        Assert.StartsWith(expected, screen);
        Scene s = h.scene;
        // The map side is 8 after Back from a level game, 10 from an arcade game and 0 where no
        // game was started.
        Assert.Equal(field, s.generator.mapNodes.GetLength(0));
        if (field == 0) return;
        Assert.Equal(0, s.gameCore.score);
        // The field is 51.9 units wide per cell, so 8 cells give 415.2.
        Assert.Equal(field * 51.9f, s.playingField.rectTr_PlayingField.sizeDelta.x, 2);
        // After Back, every cell must be fully opaque, with alpha above 0.99.
        Assert.All(s.generator.mapNodes.Cast<NodeElement>(), n => Assert.True(n.GetComponent<SpriteRenderer>().color.a > 0.99f));
        foreach (FigureGroup g in new[] { s.left, s.bottom, s.right })
        {
            Assert.True(g.isActive);
            Assert.Equal(s.slots[g], g.transform.position);
        }
    }

    // ---------------------------------------------------------------- 12. console

    [Fact]
    public void Console_ClsClears_CommandsRunWithTheirArgument_ErrorsOtherwise()
    {
        Host h = JobTests.Boot();
        int number = 0, pinged = 0;
        string said = null;
        // Commands added with true take one argument. "add" converts it to an int and "say" takes
        // it as a string. "ping" is added without the flag.
        h.scene.console.UFunction.Add(new UFList("add", (int n) => number += n, true));
        h.scene.console.UFunction.Add(new UFList("say", (string t) => said = t, true));
        h.scene.console.UFunction.Add(new UFList("ping", (string t) => pinged++));
        // BackQuote opens the console before anything is typed.
        h.Do("key BackQuote");
        List<string> Enter(string text)
        {
            h.Do("type " + text);
            string screen = h.Do("key Return");
            // The log is the set of trimmed lines after "console:" that begin with "  [".
            return screen.Split('\n').SkipWhile(l => l != "console:").Where(l => l.StartsWith("  [")).Select(l => l.Trim()).ToList();
        }
        Assert.Empty(Enter("cls"));
        Enter("add 5");
        Enter("add five");
        Enter("say hi");
        Enter("ping");
        Enter("ping now");
        Enter("say hi there");
        var lines = Enter("nope");
        // "add five" fails the int conversion. "ping now" gives an argument to a command that
        // takes none. "say hi there" has two words. "nope" is unknown.
        Assert.Equal(new[] { "[green] add 5", "[red] Error: add five", "[green] say hi", "[green] ping",
                             "[red] Error: ping now", "[red] Error: say hi there", "[red] Error: nope" }, lines);
        // Only the accepted commands ran: add once with 5, say once with hi, and ping once.
        Assert.Equal((5, "hi", 1), (number, said, pinged));
        Assert.Empty(Enter("cls"));
    }

    // ---------------------------------------------------------------- 13. NumberLabel

    [Fact]
    public void NumberLabel_GrowsAndShrinksDigitByDigit_RefusesNegatives()
    {
        Host h = JobTests.Boot();
        NumberLabel label = h.scene.menu.LabelHeader.Number_BestScore;
        string Drawn()
        {
            // The label is read after waiting 0.1.
            h.Do("wait 0.1");
            var t = label.transform;
            // Each digit child is written as name:sprite, in child order.
            return string.Join(" ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i))
                .Select(c => c.gameObject.name + ":" + c.GetComponent<Image>().sprite.name));
        }
        label.SetNumber(5);
        Assert.Equal("5:digit_5", Drawn());
        label.SetNumber(12345);
        Assert.Equal("1:digit_1 2:digit_2 3:digit_3 4:digit_4 5:digit_5", Drawn());
        label.SetNumber(7);
        Assert.Equal("7:digit_7", Drawn());
        // A negative value leaves both the drawn digits and valueNumber at 7.
        label.SetNumber(-3);
        Assert.Equal("7:digit_7", Drawn());
        Assert.Equal(7, label.valueNumber);
    }
}
