// The host doing the engine's part, 2 of 2: it turns a typed command into the input the engine
// would deliver (a pointer on a button, a mouse drag, a key, typed text), runs frames, and reads
// what the screen shows back from the scene's objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from typed commands and shows the result as text. Do hands each line to Run,
/// which checks the words and calls Tap, Level, Drag, Key or Type, or runs Engine.Run for wait.
/// Each of these sets simulated input on the scene's objects, runs frames, then lets time settle.
/// Do then appends Screen, which reads the game's current state back from panels, label images,
/// sprites, the node grid and GUI.drawn. soundsSeen is shared by the constructor and Screen, so
/// each screen lists only the sounds played since the previous screen. An exception thrown by the
/// game becomes a message instead of ending the read loop.
/// </summary>
public class Host
{
    /// <summary>
    /// The same text is printed by Program's --help and returned by the help command.
    /// </summary>
    public const string HelpText =
@"commands, one a line:
  tap NAME         tap a scene button: Play RegularPack ManiaPack Arcade Back Shop GameShop
                   Rotate Sound Leaderboard Like MoreGame ZombieBlast FlowDots ZigZag Left Right
                   Restart Next Buy1 Buy2 Buy3 Buy4 RemoveAds CloseShop Bonus MissingShop MissingGameOver
  level N          tap the level button N of the page in front (also: tap level N)
  drag PIECE X Y   drag the left, bottom or right piece so its (0,0) cell (o) lands on field cell X Y
  key K            press a key: Escape BackQuote Return Space Z X A D
  type TEXT        type text (the console's field takes it while the console is shown)
  wait S           let S seconds pass
  install PKG      install a package on the device, e.g. install com.AldaNex.ZombieBlast
  screen           show the screen again
  help             this list
  quit             leave";

    /// <summary>
    /// Seconds passed to Engine.Run after a tap, a level tap, a drag and a key, so the clips and
    /// delayed calls that follow an input run before the screen is read.
    /// </summary>
    public const float SettleSeconds = 1.5f;
    public Scene scene;
    public bool quit;                 // set by `quit` or when the game asked to quit (Escape on the main menu)
    /// <summary>
    /// How many entries of the audio source's played list are already reported. It starts at the
    /// count when the host is built, so sounds from Scene.Build's intro are never listed, and
    /// Screen moves it forward on every call.
    /// </summary>
    int soundsSeen;

    /// <summary>
    /// Filled on the first FormName call and shared by every host. It maps a shape key made of cell
    /// coordinates to the figure form with those cells.
    /// </summary>
    static Dictionary<string, FigureGroup.FigureForm> forms;

    public Host(Scene scene)
    {
        this.scene = scene;
        soundsSeen = scene.audio.played.Count;
    }

    /// <summary>Runs one command and returns what the screen shows afterwards (a message first when
    /// the command was wrong or has something to say).</summary>
    public string Do(string line)
    {
        string message;
        // A null line counts as empty. An exception thrown by the game's code during the command
        // becomes the message, so the session goes on and the screen is still printed below it.
        try { message = Run((line ?? "").Trim()); }
        catch (Exception e) { message = "the game threw " + e.GetType().Name + ": " + e.Message; }
        // Checked after every command, even one that threw, because game code run during those
        // frames may have asked to quit. Setting quit ends Program's read loop.
        if (Application.quitRequested)
        {
            quit = true;
            message = (message == null ? "" : message + "\n") + "the game quit";
        }
        // A null message means only the screen is printed; otherwise the message goes on its own
        // line above it.
        return (message == null ? "" : message + "\n") + Screen();
    }

    string Run(string line)
    {
        // An empty line would split into no words, and w[0] below would throw.
        if (line.Length == 0)
            return "empty line (help lists the commands)";
        // Runs of spaces and tabs between words are dropped, so "tap   Play" gives the two words
        // "tap" and "Play".
        string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // Only the command word is lowered here; arguments keep their case unless a case below
        // lowers them.
        string cmd = w[0].ToLowerInvariant();
        switch (cmd)
        {
            case "help": return HelpText;
            case "screen": return null;
            case "quit": case "exit": quit = true; return null;
            case "tap":
                // "tap level 7" goes to Level, so it acts the same as "level 7".
                if (w.Length == 3 && w[1].ToLowerInvariant() == "level") return Level(w[2]);
                if (w.Length != 2) return "usage: tap NAME (or tap level N)";
                return Tap(w[1]);
            case "level":
                if (w.Length != 2) return "usage: level N";
                return Level(w[1]);
            case "drag":
                if (w.Length != 4) return "usage: drag left|bottom|right X Y";
                return Drag(w[1].ToLowerInvariant(), w[2], w[3]);
            case "key":
                if (w.Length != 2) return "usage: key K (Escape BackQuote Return Space Z X A D)";
                return Key(w[1]);
            case "type":
                // The text is cut from the trimmed line, not rebuilt from w, so inner spacing
                // survives: "type score  50" passes "score  50". The command word is the first
                // thing on the trimmed line, so IndexOf finds it at 0.
                string text = line.Substring(line.IndexOf(w[0], StringComparison.Ordinal) + w[0].Length).TrimStart();
                if (text.Length == 0) return "usage: type TEXT";
                return Type(text);
            case "wait":
                // Parsing uses the invariant culture, so "0.5" works under any system locale.
                // Negative values and values above 600 are refused before anything runs.
                if (w.Length != 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s) || s < 0 || s > 600)
                    return "usage: wait S (seconds, 0..600)";
                Engine.Run(s);
                return null;
            case "install":
                if (w.Length != 2) return "usage: install PKG";
                AndroidDevice.Install(w[1]);
                return "installed " + w[1];
            default:
                return "unknown command '" + w[0] + "' (help lists them)";
        }
    }

    // ---------------------------------------------------------------- input

    /// <summary>Taps a scene button: its pointer down and up (ButtonSize / HeaderLightButton), then its onClick.</summary>
    public string Tap(string name)
    {
        // The exact, case-sensitive name is tried first. Scene.Button prefers an on-screen button
        // when several share a name, as Left, Right and Restart do.
        Scene.SceneButton b = scene.Button(name);
        if (b == null)
        {
            // On a miss, the first button whose name matches ignoring case supplies the exact
            // spelling, so "play" finds "Play". The lookup is then repeated with that spelling so
            // the preference for an on-screen button still applies.
            Scene.SceneButton like = scene.buttons.FirstOrDefault(x => string.Equals(x.name, name, StringComparison.OrdinalIgnoreCase));
            if (like == null) return "no button '" + name + "' (help lists them)";
            b = scene.Button(like.name);
        }
        // A hidden button is refused, because its click delegate would otherwise run whatever the
        // screen shows.
        if (!b.Shown)
            return "the button '" + b.name + "' is not on screen now";
        // Press and release go to ButtonSize and HeaderLightButton with a null event, one frame
        // apart, so their press handling runs as in a real tap. The click delegate runs after the
        // release.
        ButtonSize size = b.go.GetComponent<ButtonSize>();
        HeaderLightButton light = b.go.GetComponent<HeaderLightButton>();
        if (size != null) size.OnPointerDown(null);
        if (light != null) light.OnPointerDown(null);
        Engine.Frame();
        if (size != null) size.OnPointerUp(null);
        if (light != null) light.OnPointerUp(null);
        b.click();
        Engine.Run(SettleSeconds);
        return null;
    }

    /// <summary>Taps the level button numbered N on the page in front.</summary>
    public string Level(string number)
    {
        // activeInHierarchy is false if the panel or any of its parents is inactive.
        if (!scene.menu.mp_SelectionLeve.activeInHierarchy)
            return "the level pages are not on screen now";
        // Only the page in front is searched, and the label text must match exactly, so "07" does
        // not find level 7. A level on the other page needs a Left or Right tap first.
        ButtonSelectionLeve button = scene.selection.pageCenter.listButton.FirstOrDefault(x => x.NumberLeve.text == number);
        if (button == null)
            return "no level " + number + " on this page";
        // Level buttons react to their own pointer down and up, not to a click delegate. One frame
        // passes between the two.
        button.OnPointerDown(null);
        Engine.Frame();
        button.OnPointerUp(null);
        Engine.Run(SettleSeconds);
        return null;
    }

    /// <summary>Drags a piece with the mouse so that its (0,0) cell lands on field cell x y.</summary>
    public string Drag(string which, string xs, string ys)
    {
        // Run has already lowered the word, so only "left", "bottom" and "right" match.
        FigureGroup g = which == "left" ? scene.left : which == "bottom" ? scene.bottom : which == "right" ? scene.right : null;
        if (g == null) return "which piece? left, bottom or right";
        // The grid is treated as square: its first dimension is the side length, and it is 0 while
        // no field is built.
        int n = scene.generator.mapNodes.GetLength(0);
        if (n == 0) return "there is no field now";
        // Both coordinates must lie in 0..n-1; for example, n = 8 accepts 0 through 7.
        if (!int.TryParse(xs, out int x) || !int.TryParse(ys, out int y) || x < 0 || y < 0 || x >= n || y >= n)
            return "the cell must be two numbers 0.." + (n - 1);
        // isActive is false for a piece already dropped on the field.
        if (!g.isActive) return "the " + which + " piece is placed already";
        // The form name is read before the drag, while the piece still holds its cells.
        string form = FormName(g);
        // The code counts any rise in score across the release as a successful placement; an
        // unchanged score is reported as a piece that went back.
        int scoreBefore = scene.gameCore.score;

        Camera cam = scene.camera;
        // The pointer is pressed over the piece's world position, turned into screen coordinates
        // by the scene camera. One frame then lets the input script pick the piece up, and
        // isFigureMouseMove shows whether it did.
        Input.mousePosition = cam.WorldToScreenPoint(g.transform.position);
        Input.SetMouseButton(0, true);
        Engine.Frame();
        bool held = g.isFigureMouseMove;
        // the piece is drawn one unit above the pointer, where its ray looks for a node
        Input.mousePosition = cam.WorldToScreenPoint(scene.generator.mapNodes[x, y].transform.position - new Vector3(0, 1, 0));
        // Two frames with the pointer over the target let the piece follow it before release. The
        // release then gets its own frame, so the drop is handled before the score is compared.
        Engine.Frame();
        Engine.Frame();
        Input.SetMouseButton(0, false);
        Engine.Frame();
        // The score is compared before the settle time runs, right after the drop frame.
        bool placed = scene.gameCore.score > scoreBefore;
        Engine.Run(SettleSeconds);
        if (!held) return "the " + which + " piece did not take the pointer";
        return placed ? "placed " + which + " " + form + " at " + x + " " + y : which + " " + form + " does not fit at " + x + " " + y + ": it went back";
    }

    public string Key(string name)
    {
        string n = name.ToLowerInvariant();
        // Aliases are mapped to KeyCode names before parsing: "`" becomes BackQuote, "enter"
        // becomes Return and "esc" becomes Escape.
        if (n == "`") name = "BackQuote";
        else if (n == "enter") name = "Return";
        else if (n == "esc") name = "Escape";
        // Enum.TryParse ignores case here, but it would also accept a plain number such as "27" as
        // an enum value. The int.TryParse check refuses that.
        if (!Enum.TryParse(name, true, out KeyCode key) || int.TryParse(name, out _))
            return "no key '" + name + "' (Escape BackQuote Return Space Z X A D)";
        // The key is down for exactly one frame, then up for one frame, before the settle time.
        Input.SetKey(key, true);
        Engine.Frame();
        Input.SetKey(key, false);
        Engine.Frame();
        Engine.Run(SettleSeconds);
        return null;
    }

    public string Type(string text)
    {
        // GUI.typed holds the keyboard text waiting for this frame. A text field drawn in the
        // frame empties it, so a null or empty value afterwards means the text was taken.
        GUI.typed = text;
        Engine.Frame();
        bool taken = GUI.typed == null || GUI.typed.Length == 0;
        // Cleared and run for one more frame, so text nobody took is not delivered by a later
        // frame.
        GUI.typed = "";
        Engine.Frame();
        return taken ? null : "nothing took the text (the console is hidden: key BackQuote shows it)";
    }

    // ---------------------------------------------------------------- the screen

    public string Screen()
    {
        // Builds, in this order: a status line, the pack line on the pack menu, the game line, a
        // line of extras, then the level page, the field and the console when each is present.
        MenuCore m = scene.menu;
        var sb = new StringBuilder();
        var lh = m.LabelHeader;
        bool arcade = GameCore.curTypeGame == GameCore.TypeGame.Arcade;
        bool inGame = m.mp_Play.activeSelf || m.mp_LevelComplete.activeSelf || m.mp_GameOver.activeSelf;
        // The best-score label reads "score" in an arcade game or the in-game shop and "best"
        // elsewhere. Otherwise the level number or the pack-name sprite is shown, and "-" if no
        // header part is active.
        string header = lh.Object_BestScore.activeSelf ? (arcade && (inGame || MenuCore.currentStateApp == MenuCore.ApplicationState.ShopGame) ? "score " : "best ") + Digits(lh.Number_BestScore)
            : lh.Object_NumberLevel.activeSelf ? "level " + Digits(lh.Number_Level)
            : lh.Object_NamePack.activeSelf ? "pack " + Name(lh.ImageNamePack.sprite) : "-";
        sb.Append("state: ").Append(MenuCore.currentStateApp)
          .Append(" | panels: ").Append(Panels())
          .Append(" | header: ").Append(header);
        // The pack's star total is shown only on the pack menu and the level pages.
        if (MenuCore.currentStateApp == MenuCore.ApplicationState.SelectionPackMenu || MenuCore.currentStateApp == MenuCore.ApplicationState.SelectionLevelGame)
            sb.Append(", stars ").Append(lh.TotalNumberOStarsAtPack.text);
        sb.Append('\n');

        if (MenuCore.currentStateApp == MenuCore.ApplicationState.SelectionPackMenu)
        {
            var sp = m.StarSelectionPack;
            sb.Append("packs: RegularPack ").Append(sp.Text_RegularPack.text).Append(" | ManiaPack ").Append(sp.Text_ManiaPack.text)
              .Append(" | Arcade ").Append(sp.Text_Arcade.text)
              .Append(sp.LockArcade.activeSelf || m.ButtonArcadeLock.activeSelf ? " locked" : " open").Append('\n');
        }

        // An arcade game shows only its rotations. A level game shows the header stars, the
        // progress fill to two decimals and its rotations, plus the end panel's title sprite and
        // stars once it is up.
        if (inGame && arcade)
            sb.Append("arcade | rotations ").Append(Rotations()).Append('\n');
        else if (inGame)
        {
            var p = m.Progress;
            sb.Append("stars: ").Append(string.Join(" ", p.starHeader.Select(i => Star(i.sprite))))
              .Append(" | progress ").Append(p.progressBar.fillAmount.ToString("0.00", CultureInfo.InvariantCulture))
              .Append(" | rotations ").Append(Rotations());
            if (m.mp_LevelComplete.activeSelf)
                sb.Append(" | end panel: ").Append(Name(p.LevelComplete_Title.sprite)).Append(' ')
                  .Append(string.Join(" ", p.starLevelComplete.Select(i => Star(i.sprite))));
            sb.Append('\n');
        }

        var extra = new List<string>();
        // On or off comes from the listener volume. The sound button's sprite name is printed
        // beside it, so the two can be compared.
        extra.Add("sound " + (AudioListener.volume != 0 ? "on" : "off") + " (" + Name(m.buttonSound.button.image.sprite) + ")");
        // Only the most recently listed banner is reported.
        GoogleMobileAdBanner banner = SA_Singleton<AndroidAdMobController>.Instance.banners.LastOrDefault();
        extra.Add("banner " + (banner != null && banner.IsShown ? "shown" : "hidden"));
        int interstitials = SA_Singleton<AndroidAdMobController>.Instance.interstitialsShown;
        if (interstitials > 0) extra.Add("interstitials " + interstitials);
        if (Application.openedURLs.Count > 0) extra.Add("url " + Application.openedURLs.Last());
        GooglePlayManager games = SA_Singleton<GooglePlayManager>.Instance;
        if (!string.IsNullOrEmpty(games.shownLeaderBoard)) extra.Add("leaderboard shown: " + games.shownLeaderBoard);
        // Every leaderboard score submitted so far is listed, not only new ones.
        if (games.bestScores.Count > 0) extra.Add("submitted " + string.Join(", ", games.bestScores.Select(b => b.Key + " " + b.Value)));
        if (m.mp_Shop.activeSelf)
        {
            var bonus = m.bonusInstalledGame;
            // The promoted game is found by matching the shown icon sprite against each game's
            // icon. The result is "-" when none matches and "none" when the bonus button is
            // hidden.
            string game = bonus.ListGame.Where(g => g.IconGame == bonus.IconGame.sprite).Select(g => g.Name).FirstOrDefault() ?? "-";
            extra.Add("shop game: " + (bonus.ButtonObject.activeSelf ? game : "none"));
            string sku = AndroidInAppPurchaseManager.Client.lastRequestedSKU;
            if (sku != null) extra.Add("billing asked for " + sku);
        }
        var played = scene.audio.played;
        // Lists only the clips added since the previous screen, then moves the mark, so a second
        // screen with no new sounds shows "-".
        extra.Add("sounds: " + (played.Count > soundsSeen ? string.Join(", ", played.Skip(soundsSeen).Select(c => c.name)) : "-"));
        soundsSeen = played.Count;
        sb.Append(string.Join(" | ", extra)).Append('\n');

        if (m.mp_SelectionLeve.activeSelf)
            PageLines(sb);
        if (scene.generator.mapNodes.Length > 0)
            FieldLines(sb);
        if (scene.console.consoleishidden)
            ConsoleLines(sb);
        // The trailing newline is trimmed, so each line Program writes ends with exactly one.
        return sb.ToString().TrimEnd('\n');
    }

    /// <summary>
    /// Lists, by object name, those of the seven panels whose own active flag is set; parents are
    /// not checked.
    /// </summary>
    string Panels()
    {
        MenuCore m = scene.menu;
        var names = new List<string>();
        foreach (GameObject p in new[] { m.mp_Menu, m.mp_SelectionLeve, m.mp_Play, m.mp_Shop, m.mp_LevelComplete, m.mp_GameOver, m.mp_MissingRotations })
            if (p.activeSelf) names.Add(p.name);
        return names.Count == 0 ? "-" : string.Join(", ", names);
    }

    /// <summary>
    /// A visible number label gives the count. Otherwise the rotate button's sprite name decides:
    /// the plus sprite reads as none left, any other as unlimited.
    /// </summary>
    string Rotations()
    {
        ButtonRotate r = scene.menu.buttonRotate;
        if (r.numberLabel.gameObject.activeSelf) return Digits(r.numberLabel);
        return Name(r.button.image.sprite) == Name(r.buttonPlusHigh) ? "+ (none left)" : "unlimited";
    }

    void PageLines(StringBuilder sb)
    {
        var sel = scene.selection;
        float dot = sel.objectPagination.anchoredPosition.x;
        // GetCurPagination is shown plus one. The dot's anchored x is printed as it stands, so a
        // page change can be checked against the dot's move.
        sb.Append("page ").Append(sel.GetCurPagination() + 1).Append(" of 5 (dot at ").Append(dot.ToString(CultureInfo.InvariantCulture)).Append(")");
        if (sel.pageCenter.closedPanel.activeSelf)
            sb.Append(" closed ").Append(sel.pageCenter.closedPanelText.text);
        sb.Append('\n');
        var data = scene.menu.dataButtonSelectionLeve;
        var list = sel.pageCenter.listButton;
        for (int i = 0; i < list.Count; i++)
        {
            ButtonSelectionLeve b = list[i];
            // Each button prints its label right-aligned to five characters, one mark per star
            // image ('*' completed, '.' otherwise) and "L" when its background is the locked
            // sprite. A line ends after every fifth button, so 25 buttons make five rows.
            string stars = new string(b.ListImageStar.Select(s => s.sprite == data.StarCompleted ? '*' : '.').ToArray());
            bool locked = b.BecButton.sprite == data.BeckLockLevel;
            sb.Append(b.NumberLeve.text.PadLeft(5)).Append(' ').Append(stars).Append(locked ? " L" : "  ");
            if (i % 5 == 4) sb.Append('\n');
        }
    }

    void FieldLines(StringBuilder sb)
    {
        NodeElement[,] nodes = scene.generator.mapNodes;
        int n = nodes.GetLength(0);
        var rows = new List<string>();
        // Rows run from y = n-1 down to 0, so higher y prints higher, as in world space.
        for (int y = n - 1; y >= 0; y--)
        {
            var row = new StringBuilder(y.ToString().PadLeft(2)).Append(' ');
            for (int x = 0; x < n; x++)
            {
                NodeElement e = nodes[x, y];
                // Checked in this order, so a frozen, busy cell prints F: W for the "Walls" tag, F
                // for frozen, # for busy, '.' for a free cell.
                char c = e.CompareTag("Walls") ? 'W' : e.isFrozen ? 'F' : e.isBusy ? '#' : '.';
                row.Append(' ').Append(c);
            }
            rows.Add(row.ToString());
        }
        var cols = new StringBuilder("   ");
        // The column footer shows x modulo 10, so column 12 prints 2.
        for (int x = 0; x < n; x++) cols.Append(' ').Append(x % 10);
        rows.Add(cols.ToString());

        // the pieces, drawn beside the field: (0,0) is o
        var pieces = new List<string>();
        // Each piece prints its name, or "(placed)" once dropped. An active piece is drawn below
        // its name, indented by four spaces.
        foreach (var (label, g) in new[] { ("left", scene.left), ("bottom", scene.bottom), ("right", scene.right) })
        {
            pieces.Add(label + ": " + (g.isActive ? FormName(g) : "(placed)"));
            if (g.isActive) pieces.AddRange(Draw(g.listPosFigureElements).Select(r => "    " + r));
        }
        // Field rows and piece lines are printed side by side. The field side is padded to 3 + 2n
        // + 4 characters: 3 for the row label and space, 2 per cell, and a gap of 4. For n = 8
        // that is 23 characters.
        for (int i = 0; i < Math.Max(rows.Count, pieces.Count); i++)
        {
            string a = i < rows.Count ? rows[i] : "";
            string b = i < pieces.Count ? pieces[i] : "";
            sb.Append((a.PadRight(3 + 2 * n + 4) + b).TrimEnd()).Append('\n');
        }
    }

    /// <summary>
    /// Draws the cells' bounding box with the top row first. A filled (0,0) prints 'o', an empty
    /// (0,0) inside the box prints '+', and other filled cells print '#'. For the cells (0,0),
    /// (1,0) and (0,1), the rows are "#" and then "o #". An empty list yields no rows.
    /// </summary>
    static IEnumerable<string> Draw(List<FigurePos> cells)
    {
        if (cells.Count == 0) yield break;
        int minX = cells.Min(c => c.x), maxX = cells.Max(c => c.x), minY = cells.Min(c => c.y), maxY = cells.Max(c => c.y);
        for (int y = maxY; y >= minY; y--)
        {
            var r = new StringBuilder();
            for (int x = minX; x <= maxX; x++)
                r.Append(cells.Any(c => c.x == x && c.y == y) ? (x == 0 && y == 0 ? 'o' : '#') : (x == 0 && y == 0 ? '+' : ' ')).Append(' ');
            yield return r.ToString().TrimEnd();
        }
    }

    void ConsoleLines(StringBuilder sb)
    {
        sb.Append("console:\n");
        // the console draws its box, its lines, then its text field last
        var drawn = GUI.drawn;
        // The last entry, the text field, is left out of this loop. Entry 0, the box, is printed
        // only if it has text.
        for (int i = 0; i < drawn.Count - 1; i++)
            if (i > 0 || !string.IsNullOrEmpty(drawn[i].text))
                sb.Append("  [").Append(ColorName(drawn[i].color)).Append("] ").Append(drawn[i].text).Append('\n');
        if (drawn.Count > 0)
            sb.Append("  > ").Append(drawn[drawn.Count - 1].text).Append("_\n");
    }

    // ---------------------------------------------------------------- reading helpers

    static string Name(UnityEngine.Object o) => o == null ? "-" : o.name;

    string Star(Sprite s)
    {
        var p = scene.menu.Progress;
        // A filled star prints '*', a half star '+', and any other sprite '.'.
        return s == p.filledStar ? "*" : s == p.halfStar ? "+" : ".";
    }

    // the digits a NumberLabel draws, read from its digit images
    static string Digits(NumberLabel label)
    {
        var sb = new StringBuilder();
        Transform t = label.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Image img = t.GetChild(i).GetComponent<Image>();
            // Child images are read in order, and Substring(6) drops the "digit_" prefix. The
            // children digit_4 and digit_2 read as "42"; no digit images give "-".
            if (img != null && img.sprite != null && img.sprite.name.StartsWith("digit_"))
                sb.Append(img.sprite.name.Substring(6));
        }
        return sb.Length == 0 ? "-" : sb.ToString();
    }

    static string ColorName(Color c)
    {
        // Only exact matches get a name; any other colour prints with Color.ToString.
        if (c == Color.red) return "red";
        if (c == Color.yellow) return "yellow";
        if (c == Color.green) return "green";
        if (c == Color.white) return "white";
        return c.ToString();
    }

    public static string FormName(FigureGroup g)
    {
        // Built once: every FigureForm except NONE that FigureVariant returns is keyed by the
        // shape of its cells. If two forms share a shape, the later one in enum order wins.
        if (forms == null)
        {
            forms = new Dictionary<string, FigureGroup.FigureForm>();
            foreach (FigureGroup.FigureForm f in Enum.GetValues(typeof(FigureGroup.FigureForm)))
            {
                if (f == FigureGroup.FigureForm.NONE) continue;
                FigureVariantStruct v = FigureVariant.GetFigureAtForm(f);
                if (v != null) forms[ShapeKey(v.listFP)] = f;
            }
        }
        // Returns "?" when the piece's current cells match no registered shape.
        return forms.TryGetValue(ShapeKey(g.listPosFigureElements), out var form) ? form.ToString() : "?";
    }

    /// <summary>
    /// The key ignores cell order but not position. (1,0),(0,0) and (0,0),(1,0) both give "0,0
    /// 1,0", while the same shape moved by one cell gives a different key.
    /// </summary>
    static string ShapeKey(List<FigurePos> cells) => string.Join(" ", cells.Select(c => c.x + "," + c.y).OrderBy(s => s));
}
