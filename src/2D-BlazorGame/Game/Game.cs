/*
 * Runs a keyboard-driven maze game: the player walks a grid of characters, only a small window
 * around them is drawn, and numbered spots and gates open dialogue prompts, key handouts and
 * multiple-choice quizzes. Each key press goes from OnKeyPressed to HandleUserInput, which moves
 * the player, turns back walls and locked cells, and hands off to a spot, gate or boss method;
 * RenderMaze then redraws the window from Maze and the Tile lookup. A chain of private progress
 * flags, earned one after another, decides which cells let the player in. The constructor builds
 * the maze and tile lookup, but Start must run before play so InitializeGame can set the position,
 * view size, audio and flags.
 */
using _2D_BlazorGame.Components;

namespace _2D_BlazorGame.Game
{
    /// <summary>
    /// Holds all mutable game state in one instance: position, progress flags, wall health and the
    /// tile lookup. The three injected components are used only for drawing, text input and output,
    /// and sound, so every rule of the game lives in this class.
    /// </summary>
    public class Game
    {
        /// <summary>
        /// Receives every tile draw, and stores the view radius and tile size that InitializeGame
        /// sets; the radius also sets the bounds of the RenderMaze loops and the centre cell where
        /// the player is drawn.
        /// </summary>
        public readonly TileGrid Grid;
        /// <summary>
        /// Text output and line input for every prompt. The quiz and spot methods await its
        /// ReadLine, so a key-press handler stays suspended until the player types an answer.
        /// </summary>
        public readonly Dialogue Dialogue;
        /// <summary>
        /// Sound output; InitializeGame starts the background loop, and Spot1 and the Boss3 win
        /// switch to the ending track.
        /// </summary>
        public readonly AudioPlayer Audio;

        /// <summary>
        /// Rows of the map, read as Maze[row][col]. SymbolAt checks each row against its own
        /// length, so rows of different lengths would still be read without an index error.
        /// </summary>
        public string[] Maze;
        /// <summary>
        /// Has no storage of its own: reads and writes go straight through to Grid.BackgroundImage,
        /// so setting it in InitializeTiles changes the grid at once.
        /// </summary>
        public string BackgroundSymbol
        {
            get => Grid.BackgroundImage;
            set => Grid.BackgroundImage = value;
        }
        /// <summary>
        /// Image drawn in the centre cell of the view in place of whatever floor or spot tile the
        /// player stands on; stays empty until InitializeTiles sets it.
        /// </summary>
        public string PlayerSymbol = string.Empty;

        /// <summary>
        /// Maps each maze character to an image path. The three gate entries are overwritten at run
        /// time by the Activate methods to show opened gates, and InitializeTiles writes the closed
        /// images back.
        /// </summary>
        public readonly Dictionary<char, string> Tile = new Dictionary<char, string>(); // the Symbol to Tile lookup
        /// <summary>
        /// The starting values here are overwritten by InitializeGame with row 9, column 11 before
        /// the first render.
        /// </summary>
        public int PlayerRow = 1; // current player row
        public int PlayerColumn = 1; // current player column
        /// <summary>
        /// Progress flags, earned in this order: key_one (spot 1), activate1 (gate &gt;), medal1
        /// (boss 2), key_two (spot 3), activate2 (gate ]), medal2 (boss 4), key_three (spot 5),
        /// key_four (spot 6), activate3 (gate }). Each is set only by a method that HandleUserInput
        /// enters when the flag before it is already true, so a later flag is never true while an
        /// earlier one is false.
        /// </summary>
        private bool key_one;
        /// <summary>
        /// Set by passing the &gt; gate while holding key_one; it is what lets the player onto spot
        /// 2.
        /// </summary>
        private bool activate1;
        /// <summary>
        /// Set by winning the first quiz at spot 2; opens spot 3.
        /// </summary>
        private bool medal1;
        /// <summary>
        /// Set at spot 3; it is the entry condition for the ] gate.
        /// </summary>
        private bool key_two;
        private bool activate2;
        /// <summary>
        /// Set by winning the second quiz at spot 4; opens spot 5.
        /// </summary>
        private bool medal2;
        /// <summary>
        /// Set at spot 5; it is the entry condition for spot 6.
        /// </summary>
        private bool key_three;
        /// <summary>
        /// Set at spot 6; it is the entry condition for the } gate.
        /// </summary>
        private bool key_four;
        /// <summary>
        /// Set by passing the } gate; it is the entry condition for the final quiz at spot 7.
        /// </summary>
        private bool activate3;
        /// <summary>
        /// Counts down one for each wall bump. At zero or below, the next key press resets the
        /// whole game: from 10, the tenth bump reaches 0 and the eleventh key press triggers the
        /// reset.
        /// </summary>
        private int wallhealth = 10;

        /// <summary>
        /// Does no rendering and starts no audio; those wait for Start. Maze is given an empty
        /// array first so the field is never null before InitializeMaze replaces it.
        /// </summary>
        public Game(TileGrid tileGrid, Dialogue dialogue, AudioPlayer audioPlayer)
        {
            Maze = Array.Empty<string>();
            // Grid must be assigned before InitializeTiles runs, because setting BackgroundSymbol
            // there writes into Grid.
            Grid = tileGrid;
            Dialogue = dialogue;
            Audio = audioPlayer;
            // Maze and the tile lookup must both exist before Start renders; the render reads
            // both.
            InitializeMaze();
            // Besides filling Tile, this sets PlayerSymbol and the grid background.
            InitializeTiles();
        }

        /// <summary>
        /// Player position, view radius and flags are only set here, through InitializeGame, so no
        /// input should be handled before this runs.
        /// </summary>
        public void Start()
        {
            // called when the page is first drawn by ASP.NET
            InitializeGame();
            // Comes after InitializeGame because the render reads PlayerRow, PlayerColumn and
            // Grid.ViewRadius, which are set there.
            RenderMaze();
        }

        // helper method to draw the maze onto the grid based on the current player position
        private void RenderMaze()
        {
            // render the maze based on the current player position
            // draw from PlayerRow - viewRadius => PlayerRow + viewRadius
            for (int row = PlayerRow - Grid.ViewRadius; row <= PlayerRow + Grid.ViewRadius; row++)
            {
                // Walks a square of (2 × ViewRadius + 1) cells per side centred on the player;
                // with radius 1 that is rows and columns from player − 1 to player + 1, nine cells
                // in all. Cells off the map still get drawn, because SymbolAt returns the wall
                // character for them.
                for (int col = PlayerColumn - Grid.ViewRadius; col <= PlayerColumn + Grid.ViewRadius; col++)
                {
                    // Every character in the current maze has a Tile entry, and off-map reads come
                    // back as the wall character, so the else branch is reached only if a symbol
                    // without an entry is put into the maze.
                    if (Tile.TryGetValue(SymbolAt(row, col), out string? image)) // there is a valid tile for the character at that position
                    {
                        // The player's own cell is drawn as PlayerSymbol, but only inside this
                        // branch, so it still needs a Tile entry for the symbol it stands on.
                        if (row == PlayerRow && col == PlayerColumn) // draw the player
                        {
                            // The player always sits at the centre of the view: with radius 1 that
                            // is cell (1, 1) of the 3 × 3 window.
                            Grid.SetTile(PlayerSymbol, Grid.ViewRadius, Grid.ViewRadius);
                        }
                        else // draw the replacement tile (for the character at that position)
                        {
                            // Shifts maze coordinates into view coordinates. With the player at
                            // (9, 11) and radius 1, maze cell (8, 12) lands at (8 − 9 + 1, 12 − 11
                            // + 1) = (0, 2), the top-right corner of the window.
                            Grid.SetTile(image, row - PlayerRow + Grid.ViewRadius, col - PlayerColumn + Grid.ViewRadius);
                        }
                    }
                    else
                    {
                        // no matching tile, draw something to indicate an error
                        Dialogue.WriteLine($"Could not draw position ({row}, {col}). No Tile for character '{SymbolAt(row, col)}'");
                        Grid.SetTile("error.png", row, col);
                    }
                }
            }
        }

        /// <summary>
        /// Being async void, it gives its caller no task to wait on. The redraw runs only after
        /// HandleUserInput has finished, including any quiz reads, so the window does not change
        /// during a dialogue; a gate opened by an Activate method shows on this redraw.
        /// </summary>
        public async void OnKeyPressed(string input)
        {
            // Moves, reverts or dispatches to a spot method; position and flags are final once
            // this returns.
            await HandleUserInput(input);
            // Draws the window around wherever the handler left the player, which may be a cell
            // shifted by a retry or reset by InitializeGame.
            RenderMaze();
        }

        // helper method that safely finds the character at a given row/col
        private char SymbolAt(int row, int col)
        {
            // Any position outside the map reads as the wall character. The render then draws
            // walls past the edges, and HandleUserInput treats stepping off the map like bumping a
            // wall, which costs wall health.
            if (row < 0 || row >= Maze.Length) // outside the maze, use the wall character
            {
                // Also covers negative rows: from row 0, moving up asks for row −1.
                return '█';
            }
            else if (col < 0 || col >= Maze[row].Length) // outside the maze, use the wall character
            {
                // Checked against this row's own length. The } gate at (12, 22) is on the right
                // edge, so column 23 reads as a wall here.
                return '█';
            }
            else
            {
                // Reached only with both indexes in range for this row.
                return Maze[row][col];
            }
        }

        // the diagram of the maze, to use string indexing as (row, col)
        public void InitializeMaze()
        {
            // Twenty rows of 23 characters each; rows 0 and 19 are solid wall. Spot and gate cells
            // by (row, col): 5 at (1, 1), 1 at (3, 1), 2 at (3, 19), 7 at (5, 5), ] at (9, 20), 3
            // at (10, 9), 4 at (12, 3), 6 at (12, 19), } at (12, 22), > at (15, 6).
            Maze = new string[20];
            Maze[0] = "███████████████████████";
            // Spot 5 sits in the top-left corner; the 2 answer at that spot steps the player one
            // column right to the floor at (1, 2).
            Maze[1] = "█5       █            █";
            Maze[2] = "████████ ██ █████████ █";
            // Spot 1 at (3, 1) is the only cell entered without any flag; spot 2 at (3, 19) is the
            // first quiz.
            Maze[3] = "█1█                2█ █";
            Maze[4] = "█ █ █████████ ███████ █";
            Maze[5] = "█ ███7█               █";
            Maze[6] = "█ █ █ ███████████ █ ███";
            Maze[7] = "█ █ █ █         █ █ █ █";
            Maze[8] = "█ █     █ █████ █ █ █ █";
            // The start cell set by InitializeGame is (9, 11), a floor cell in this row; the ]
            // gate is at column 20.
            Maze[9] = "█   █ █ ███   █ █ █ ] █";
            // Spot 3 sits at (10, 9); the floor below it at (11, 9) is where its 2 answer sends
            // the player.
            Maze[10] = "█ █ █ █ █3███ █ █   █ █";
            Maze[11] = "█ █ █ █ █ █   █ █ ███ █";
            // This row holds spot 4 at column 3, spot 6 at column 19, and the } gate at column 22
            // on the map's right edge.
            Maze[12] = "█ █4█ █   █     █ █6█ }";
            Maze[13] = "█ ███ ███ ███████ █ █ █";
            Maze[14] = "█ █ █  █          █ █ █";
            // The > gate at (15, 6) is the only opening in this wall row apart from column 19 and
            // column 21.
            Maze[15] = "███ ██>████████████ █ █";
            Maze[16] = "█            █      █ █";
            Maze[17] = "█ █████████████ █████ █";
            Maze[18] = "█                     █";
            Maze[19] = "███████████████████████";
        }
        /// <summary>
        /// Uses the dictionary indexer, which replaces an existing entry instead of throwing on a
        /// duplicate key. That is what lets InitializeGame call this again to put the closed gate
        /// images back after the Activate methods swapped them.
        /// </summary>
        public void InitializeTiles()
        {
            // The player image replaces the tile of the cell the player stands on, in the centre
            // of the view.
            PlayerSymbol = "tiles/kenny_dungeon/PlayerSymbol.png"; // token to draw in the center of the view
            BackgroundSymbol = "tiles/kenny_dungeon/Background.png"; // what appears behind the tiles
            Tile['█'] = "tiles/kenny_dungeon/Wall.png"; // wall
            Tile[' '] = "tiles/kenny_dungeon/Background.png"; // maze path floor
            // Each numbered spot has its own image, so locked and unlocked spots look the same on
            // the map.
            Tile['1'] = "tiles/kenny_dungeon/1.png";
            Tile['2'] = "tiles/kenny_dungeon/2.png";
            Tile['3'] = "tiles/kenny_dungeon/3.png";
            Tile['4'] = "tiles/kenny_dungeon/4.png";
            Tile['5'] = "tiles/kenny_dungeon/5.png";
            Tile['6'] = "tiles/kenny_dungeon/6.png";
            Tile['7'] = "tiles/kenny_dungeon/7.png";
            // Closed-gate images; ActivateMacrophages, ActivateNeutrophils and ActivateBCells
            // replace these three entries with the opened versions.
            Tile['>'] = "tiles/kenny_dungeon/_gate.png";
            Tile[']'] = "tiles/kenny_dungeon/][_gate.png";
            Tile['}'] = "tiles/kenny_dungeon/}{_gate.png";

        }

        /// <summary>
        /// Resets position, view, audio, wall health, flags and gate images. Called from Start,
        /// when wall health runs out, and after the final quiz is won. Maze is not rebuilt, as
        /// nothing changes it after InitializeMaze.
        /// </summary>
        public void InitializeGame()
        {
            // reset the game state
            PlayerRow = 9; // player row
            PlayerColumn = 11; // player column
            // A radius of 1 gives a 3 × 3 window; 2 would give 5 × 5, since RenderMaze draws (2 ×
            // radius + 1) cells per side.
            Grid.ViewRadius = 1; // view radius for on screen tiles
            Grid.TileSize = 192; // size of tiles in pixels
            // Quieter than the 0.25 and 0.1 used for the ending track.
            Audio.Volume = 0.05; // volume of audio player
            Audio.LoopMusic("music/background_music.mp3"); // start playing background music
            // Restored so a new run gets ten wall bumps before the next reset.
            wallhealth = 10;
            // Clears every progress flag in one chained assignment, so each spot and gate is
            // locked again apart from spot 1.
            key_one = activate1 = medal1 = key_two = activate2 = medal2 = key_three = key_four = activate3 = false; // no keys, medals or open gates
            // Must follow the flag reset: the Activate methods changed the gate images, and this
            // puts the closed ones back.
            InitializeTiles(); // the gates closed again

            // Clears earlier text so the intro message stands alone after a reset.
            Dialogue.Clear();
            Dialogue.WriteLine($"The immune system quiz maze!\nBy a Dr. Jane Sample\nYour mission is to first find spot #1. It'll tell you everything else.");
        }

        // handle key presses
        public async Task HandleUserInput(string key)
        {
            // Saves the position before moving so a blocked move can be undone. Only the four
            // arrow names move the player; any other key leaves the position as it is, so the
            // current cell is checked again. For example, standing on spot 1 after taking the key,
            // a non-arrow key opens Spot1 again.
            int lastRow = PlayerRow;
            int lastColumn = PlayerColumn;
            // The move is applied first and checked afterwards, so until a branch below reverts it
            // the new position is only tentative.
            if (key == "ArrowRight") { PlayerColumn += 1; }
            else if (key == "ArrowLeft") { PlayerColumn -= 1; }
            else if (key == "ArrowDown") { PlayerRow += 1; }
            else if (key == "ArrowUp") { PlayerRow -= 1; }
            // Checked after the move is applied but before the cell is looked at. InitializeGame
            // then moves the player back to (9, 11), discarding the tentative move; that start
            // cell is floor, so none of the branches below act on it.
            if (wallhealth <= 0)
            {
                Dialogue.Clear();
                // Clears the window before the reset message.
                await Dialogue.WriteLineAsync("Oops, you hurt too many other cells.\nTime to do apoptosis, try again!", 20);
                // Holds the thread for three seconds, so the reset message stays up before
                // InitializeGame clears the dialogue again.
                Thread.Sleep(3000);
                InitializeGame();
            }

            // Read once from the tentative position, then compared against each symbol; floor
            // matches no branch, so a move onto floor is kept.
            char ch = SymbolAt(PlayerRow, PlayerColumn);

            // A wall, or any off-map position, since SymbolAt returns the wall character there.
            if (ch == '█')
            {
                // the player is trying to walk through walls, revert the position
                PlayerColumn = lastColumn;
                // Both coordinates are restored, so the player never stands inside a wall.
                PlayerRow = lastRow;
                // Only wall bumps lower health; blocked spots and gates below revert without any
                // cost.
                wallhealth--;
                await Dialogue.WriteLineAsync($"Ouch!", 10);

            }
            else if (ch == '1')
            {
                // Spot 1 has no guard: it opens on every entry, even after its key was taken.
                await Spot1();

            }
            else if (ch == '>')
            {
                // Only key_one is checked here. Once it is true, every entry runs
                // ActivateMacrophages again, repeating its message, even after activate1 is set.
                if (key_one == true)
                {
                    await ActivateMacrophages();
                }
                else if (key_one != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    // The gate's message names spot 1 because key_one is the only flag it checks.
                    Dialogue.WriteLine($"Visit 1 first!");
                    // Pauses one second before the handler returns and the window is redrawn at
                    // the restored position.
                    Thread.Sleep(1000);
                }
            }
            else if (ch == '2')
            {
                // activate1 stays true after the first quiz is won, so walking onto spot 2 again
                // replays the whole quiz.
                if (activate1 == true)
                {
                    await Boss1();
                }
                else if (activate1 != true && key_one == true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    // The locked-cell branches below each test the earliest flag still missing in
                    // the progression and name the cell that earns it, so the message always
                    // points one step ahead of the player's progress.
                    Dialogue.WriteLine($"Visit >< first!");
                    Thread.Sleep(1000);
                }
                else if (key_one != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 1 first!");
                    Thread.Sleep(1000);
                }
            }
            else if (ch == '3')
            {
                // Spot 3 only needs medal1; revisiting it with the key already held offers the key
                // again.
                if (medal1 == true)
                {
                    await Spot3();
                }
                else if (key_one != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 1 first!");
                    Thread.Sleep(1000);
                }
                else if (key_one == true && activate1 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    // Same message idea as at spot 2: key_one is held, so the next missing step is
                    // the > gate.
                    Dialogue.WriteLine($"Visit >< gate first!");
                    Thread.Sleep(1000);
                }
                else if (activate1 == true && medal1 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 2 first!");
                    Thread.Sleep(1000);
                }
            }
            else if (ch == ']')
            {
                // Entry needs key_two. The checks after this one go through the earlier steps in
                // order, ending with medal1, which here means key_two is the flag missing.
                if (key_two == true)
                {
                    await ActivateNeutrophils();
                }
                else if (key_one != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 1 first!");
                    Thread.Sleep(1000);
                }
                else if (key_one == true && activate1 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit >< gate first!");
                    Thread.Sleep(1000);
                }
                else if (activate1 == true && medal1 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 2 first!");
                    Thread.Sleep(1000);
                }
                else if (medal1 == true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    // Reached only with medal1 true and key_two false, so the player is sent to
                    // spot 3.
                    Dialogue.WriteLine($"Visit 3 first!");
                    Thread.Sleep(1000);
                }
            }
            else if (ch == '4')
            {
                // Entry needs activate2, and it stays true after the second quiz is won, so spot 4
                // can be replayed.
                if (activate2 == true)
                {
                    await Boss2();
                }
                else if (key_one != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 1 first!");
                    Thread.Sleep(1000);
                }
                else if (key_one == true && activate1 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit >< gate first!");
                    Thread.Sleep(1000);
                }
                else if (activate1 == true && medal1 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 2 first!");
                    Thread.Sleep(1000);
                }
                else if (medal1 == true && key_two != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 3 first!");
                    Thread.Sleep(1000);
                }
                else if (key_two == true && activate2 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    // The last branch here covers key_two held but the ] gate not yet passed.
                    Dialogue.WriteLine($"Visit ][ first!");
                    Thread.Sleep(1000);
                }
            }
            else if (ch == '5')
            {
                // Entry needs medal2, earned by winning the quiz at spot 4.
                if (medal2 == true)
                {
                    await Spot5();
                }
                else if (key_one != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 1 first!");
                    Thread.Sleep(1000);
                }
                else if (key_one == true && activate1 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit >< gate first!");
                    Thread.Sleep(1000);
                }
                else if (activate1 == true && medal1 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 2 first!");
                    Thread.Sleep(1000);
                }
                else if (medal1 == true && key_two != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 3 first!");
                    Thread.Sleep(1000);
                }
                else if (key_two == true && activate2 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit ][ first!");
                    Thread.Sleep(1000);
                }
                else if (activate2 == true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    // Reached with activate2 true and medal2 false, so the quiz at spot 4 is what
                    // remains.
                    Dialogue.WriteLine($"Visit 4 first!");
                    Thread.Sleep(1000);
                }
            }
            else if (ch == '6')
            {
                // Entry needs key_three, handed out at spot 5.
                if (key_three == true)
                {
                    await Spot6();
                }
                else if (key_one != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 1 first!");
                    Thread.Sleep(1000);
                }
                else if (key_one == true && activate1 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit >< gate first!");
                    Thread.Sleep(1000);
                }
                else if (activate1 == true && medal1 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 2 first!");
                    Thread.Sleep(1000);
                }
                else if (medal1 == true && key_two != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 3 first!");
                    Thread.Sleep(1000);
                }
                else if (key_two == true && activate2 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit ][ first!");
                    Thread.Sleep(1000);
                }
                else if (activate2 == true && medal2 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 4 first!");
                    Thread.Sleep(1000);
                }
                else if (medal2 == true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    // Reached only with medal2 true and key_three false, so spot 5 is the next
                    // step.
                    Dialogue.WriteLine($"Visit 5 first!");
                    Thread.Sleep(1000);
                }
            }
            else if (ch == '}')
            {
                // Entry needs key_four, the recipe from spot 6; key_three alone is not enough.
                if (key_four == true)
                {
                    await ActivateBCells();
                }
                else if (key_one != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 1 first!");
                    Thread.Sleep(1000);
                }
                else if (key_one == true && activate1 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit >< gate first!");
                    Thread.Sleep(1000);
                }
                else if (activate1 == true && medal1 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 2 first!");
                    Thread.Sleep(1000);
                }
                else if (medal1 == true && key_two != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 3 first!");
                    Thread.Sleep(1000);
                }
                else if (key_two == true && activate2 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit ][ first!");
                    Thread.Sleep(1000);
                }
                else if (activate2 == true && medal2 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 4 first!");
                    Thread.Sleep(1000);
                }
                else if (medal2 == true && key_three != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 5 first!");
                    Thread.Sleep(1000);
                }
                else if (key_three == true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    // Reached with key_three true and key_four false: the player holds the gate
                    // key but not the recipe from spot 6.
                    Dialogue.WriteLine($"Visit 6 first to get the antibody recipe to fully activate the B-cells!");
                    Thread.Sleep(1000);
                }
            }
            else if (ch == '7')
            {
                // The final quiz needs activate3, set only by passing the } gate.
                if (activate3 == true)
                {
                    await Boss3();
                }
                else if (key_one != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 1 first!");
                    Thread.Sleep(1000);
                }
                else if (key_one == true && activate1 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit >< gate first!");
                    Thread.Sleep(1000);
                }
                else if (activate1 == true && medal1 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 2 first!");
                    Thread.Sleep(1000);
                }
                else if (medal1 == true && key_two != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 3 first!");
                    Thread.Sleep(1000);
                }
                else if (key_two == true && activate2 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit ][ first!");
                    Thread.Sleep(1000);
                }
                else if (activate2 == true && medal2 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 4 first!");
                    Thread.Sleep(1000);
                }
                else if (medal2 == true && key_three != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 5 first!");
                    Thread.Sleep(1000);
                }
                else if (key_three == true && key_four != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    Dialogue.WriteLine($"Visit 6 first to get the antibody recipe to fully activate the B-cells!");
                    Thread.Sleep(1000);
                }
                else if (key_four == true && activate3 != true)
                {
                    // spot is not unlocked yet, revert the position
                    PlayerColumn = lastColumn;
                    PlayerRow = lastRow;
                    // In an interpolated string the doubled braces produce literal braces, so the
                    // player sees the gate written as }{.
                    Dialogue.WriteLine($"Visit }}{{ first!");
                    Thread.Sleep(1000);
                }
            }
        }
        /// <summary>
        /// Answer 1 hands out key_one and switches the music; 2 steps the player one row down off
        /// the spot. Any other input also steps down a row and then prompts again through a nested
        /// call, so the shifts add up: one invalid answer followed by 2 leaves the player at (5,
        /// 1), two rows below spot 1 at (3, 1).
        /// </summary>
        private async Task Spot1()
        {
            Dialogue.Clear();
            Dialogue.WriteLine("Hi! You've gotten to spot #1. Welcome again!\nYou're a T-cell, the commander cell for immune system cells, and your ultimate goal is to save the host from death.\nYour next mission is to find this gate to activate the macrophages: >< and open it up with a key, found here.\nWould you like to receive the key? Type 1 for yes, 2 for no.");
            // The answer is compared as an exact string, so "1 " or " 1" counts as invalid input.
            string key1 = await Dialogue.ReadLine();
            if (key1 == "1")
            {
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("Ok, here you go!", 10);
                // The pause and loading message run before the flag is set, so the key is granted
                // only after they finish.
                await loading();
                key_one = true;
                // Taking the first key swaps the background loop for the ending track at volume
                // 0.25; InitializeGame starts the background loop again on reset.
                Audio.StopMusic("music/background_music.mp3"); // stop playing background music
                Audio.Volume = 0.25; // volume of audio player
                Audio.LoopMusic("music/ending.wav"); // start playing ending music
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("You're holding the key to >< gate!", 10);
                Thread.Sleep(1000);
            }
            else if (key1 == "2")
            {
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("Ok, bye!", 10);
                // From spot 1 at (3, 1) this lands on the floor at (4, 1), so the next redraw
                // shows the player beside the spot rather than on it.
                PlayerRow += 1;
                Thread.Sleep(1000);
            }
            else
            {
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                Thread.Sleep(1000);
                // The row shift comes before the nested prompt, so it applies even if the retry is
                // answered with 1.
                PlayerRow += 1;
                await Spot1();
            }
        }

        /// <summary>
        /// Three questions in a nested chain; the accepted answers are 2, then 1, then 3, and only
        /// the last sets medal1. Any other input, blank included, restarts from the first question
        /// through a recursive call awaited inside this one, so each wrong answer adds one level of
        /// nesting.
        /// </summary>
        private async Task Boss1()
        {
            Dialogue.Clear();
            Dialogue.WriteLine("BOSS 1: E. COLI COLONY");
            Dialogue.WriteLine($"The e.coli colony have been decimating this part of the tissue for a hour now!");
            Dialogue.WriteLine("Answer the following questions about macrophages correctly to defeat the e.coli colony with your macrophages!");
            Dialogue.WriteLine($"Which of these actions do macrophages do?");
            Dialogue.WriteLine($"1. Keeps memory of the bacteria attack from the future");
            Dialogue.WriteLine($"2. Swallow bacteria and make sure it's foreign");
            Dialogue.WriteLine($"3. Attacks bacteria with antibodies");
            // The three choices are listed above before the read, so the prompt is on screen while
            // the player types.
            string key1 = await Dialogue.ReadLine();
            if (key1 == "2")
            {
                Dialogue.Clear();
                Dialogue.WriteLine($"True or false? Macrophages the first responders to invasions within tissue, far away from blood vessels.");
                Dialogue.WriteLine("1. True");
                Dialogue.WriteLine("2. False");
                string pt1 = await Dialogue.ReadLine();
                // Second question, reached only after the accepted first answer; any mismatch
                // restarts the whole quiz, not just this question.
                if (pt1 == "1")
                {
                    Dialogue.Clear();
                    Dialogue.WriteLine($"How do macrophages contribute to the process of cell-mediated immunity?");
                    Dialogue.WriteLine($"1. They serve as Antigen Presenting Cells (APCs) that display antibodies and directly activate B-cells");
                    Dialogue.WriteLine($"2. They serve as Antigen Processing Cells (APCs) that display antibodies and activate T-cells");
                    Dialogue.WriteLine($"3. They serve as Antigen Presenting Cells (APCs) that display antigens and activate T-cells");
                    Dialogue.WriteLine("4. They serve as Antigen Processing Cells (APCs) that display antigens and directly activate B-cells");
                    string pt2 = await Dialogue.ReadLine();
                    // Third question; the accepted answer is the only route to medal1.
                    if (pt2 == "3")
                    {
                        Dialogue.Clear();
                        // The player stays on the spot 2 cell after winning; the next key press
                        // moves on from there.
                        medal1 = true;
                        Dialogue.WriteLine($"Congrats! The host survived!");
                        // The follow-up message points to spot 3, which medal1 now opens.
                        Dialogue.WriteLine($"Your next mission is to find the spot marked by 3. Good luck!");
                        Dialogue.WriteLine($"Press enter whenever you're ready!");
                        Dialogue.ReadLine();
                    }
                    else if (pt2 == "2")
                    {
                        await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                        // Every retry moves the player one column left before asking again: from
                        // spot 2 at (3, 19), one wrong answer ends at (3, 18), and n wrong answers
                        // before a pass end at column 19 − n.
                        int temprow = PlayerRow;
                        // Only the column changes; the row is copied back unchanged.
                        int tempcol = PlayerColumn - 1;
                        PlayerRow = temprow;
                        PlayerColumn = tempcol;
                        Thread.Sleep(1000);
                        // The retry is awaited, so this call returns only once a later attempt
                        // passes.
                        await Boss1();
                    }
                    else if (pt2 == "1")
                    {
                        await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                        int temprow = PlayerRow;
                        int tempcol = PlayerColumn - 1;
                        PlayerRow = temprow;
                        PlayerColumn = tempcol;
                        Thread.Sleep(1000);
                        await Boss1();
                    }
                    else if (pt2 == "4")
                    {
                        await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                        int temprow = PlayerRow;
                        int tempcol = PlayerColumn - 1;
                        PlayerRow = temprow;
                        PlayerColumn = tempcol;
                        Thread.Sleep(1000);
                        await Boss1();
                    }
                    else
                    {
                        await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                        int temprow = PlayerRow;
                        int tempcol = PlayerColumn - 1;
                        PlayerRow = temprow;
                        PlayerColumn = tempcol;
                        Thread.Sleep(1000);
                        await Boss1();
                    }
                }
                else if (pt1 == "2")
                {
                    // A wrong answer to the second question restarts at the first question, with
                    // the same one-column shift.
                    await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                    int temprow = PlayerRow;
                    int tempcol = PlayerColumn - 1;
                    PlayerRow = temprow;
                    PlayerColumn = tempcol;
                    Thread.Sleep(1000);
                    await Boss1();
                }
                else
                {
                    // Input that matches none of the listed choices is handled like a wrong
                    // answer, apart from its message.
                    await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                    int temprow = PlayerRow;
                    int tempcol = PlayerColumn - 1;
                    PlayerRow = temprow;
                    PlayerColumn = tempcol;
                    Thread.Sleep(1000);
                    await Boss1();
                }
            }

            else if (key1 == "1")
            {
                // A wrong first answer retries straight away, without the later questions being
                // shown.
                await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                int temprow = PlayerRow;
                int tempcol = PlayerColumn - 1;
                PlayerRow = temprow;
                PlayerColumn = tempcol;
                Thread.Sleep(1000);
                await Boss1();
            }

            else if (key1 == "3")
            {
                await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                int temprow = PlayerRow;
                int tempcol = PlayerColumn - 1;
                PlayerRow = temprow;
                PlayerColumn = tempcol;
                Thread.Sleep(1000);
                await Boss1();
            }
            else
            {
                // Covers blank and unlisted input for the first question.
                await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                int temprow = PlayerRow;
                int tempcol = PlayerColumn - 1;
                PlayerRow = temprow;
                PlayerColumn = tempcol;
                Thread.Sleep(1000);
                await Boss1();
            }
        }
        /// <summary>
        /// Answer 1 hands out key_two; 2 steps the player down from (10, 9) to the floor at (11,
        /// 9). Unlike Spot1, invalid input asks again without moving the player.
        /// </summary>
        private async Task Spot3()
        {
            Dialogue.Clear();
            Dialogue.WriteLine("Hi again! You've made it to spot #3, and you now need to get the key to activate neurophils: the ][ gate");
            Dialogue.WriteLine("Are you ready to receive it? Type 1 for yes, 2 for no.");
            string key1 = await Dialogue.ReadLine();
            if (key1 == "1")
            {
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("Ok, here you go!", 10);
                // Pause and loading message come before the flag is set.
                await loading();
                key_two = true;
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("You're holding the key to ][ gate!", 10);
                Thread.Sleep(1000);
            }
            else if (key1 == "2")
            {
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("Ok, bye!", 10);
                // One row down is the floor at (11, 9), directly below spot 3.
                PlayerRow += 1;
                Thread.Sleep(1000);
            }
            else
            {
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                Thread.Sleep(1000);
                // Nested retry with no position change, so the player stays on spot 3 until a
                // valid answer is given.
                await Spot3();
            }
        }
        /// <summary>
        /// Four questions; the accepted answers are 1, 3, 1, 3, and only the last sets medal2.
        /// Every wrong or invalid answer moves the player one row up and restarts the quiz through
        /// an awaited recursive call.
        /// </summary>
        private async Task Boss2()
        {
            Dialogue.Clear();
            Dialogue.WriteLine("BOSS 2: STREPTOCOCCUS AGALACTIAE COLONY");
            Dialogue.WriteLine($"The streptococcus agalactiae colony have been decimating this part of the tissue for 5 hours now!");
            Dialogue.WriteLine("Answer the following questions about macrophages & neurophils correctly to defeat the streptococcus agalactiae colony with your retinue!");
            Dialogue.WriteLine($"True or false? Neurophils are the most numerous leukocytes found in the blood.");
            Dialogue.WriteLine("1. True");
            Dialogue.WriteLine("2. False");
            string key1 = await Dialogue.ReadLine();
            // First question; accepted answer 1.
            if (key1 == "1")
            {
                Dialogue.Clear();
                Dialogue.WriteLine($"Where do macrophages come from?");
                Dialogue.WriteLine($"1. Urine monocytes");
                Dialogue.WriteLine($"2. Urine cytokines");
                Dialogue.WriteLine($"3. Blood monocytes");
                Dialogue.WriteLine($"4. Blood cytokines");
                string pt1 = await Dialogue.ReadLine();
                // Second question; accepted answer 3.
                if (pt1 == "3")
                {
                    Dialogue.Clear();
                    Dialogue.WriteLine($"When swallowing foreign organisms by neutrophils, extensions located on the membrane");
                    Dialogue.WriteLine($"surface surround the organism in a cup-like fashion until they fuse.");
                    Dialogue.WriteLine($"These extensions are termed:");
                    Dialogue.WriteLine($"1. Pseudopods");
                    Dialogue.WriteLine($"2. Cilia");
                    Dialogue.WriteLine($"3. Flagella");
                    string pt2 = await Dialogue.ReadLine();
                    // Third question; accepted answer 1.
                    if (pt2 == "1")
                    {
                        Dialogue.Clear();
                        Dialogue.WriteLine($"The normal response to infectious and inflammatory processes is an increase in the ______ number of _______");
                        Dialogue.WriteLine($"1. Total, neutrophils");
                        Dialogue.WriteLine($"2. Relative, neutrophils");
                        Dialogue.WriteLine($"3. Absolute, neutrophils");
                        Dialogue.WriteLine($"4. Relative, macrophages");
                        Dialogue.WriteLine($"5. Absolute,macrophages");
                        string pt3 = await Dialogue.ReadLine();
                        // Fourth question; passing it is the only way to set medal2.
                        if (pt3 == "3")
                        {
                            Dialogue.Clear();
                            // The player stays on spot 4 after winning, and activate2 keeps the
                            // spot open for a replay.
                            medal2 = true;
                            Dialogue.WriteLine($"Congrats! The host survived streptococcus agalactiae colony!");
                            Dialogue.WriteLine($"Your next mission is to find the spot marked by 5. Good luck!");
                            Dialogue.WriteLine($"Press enter whenever you're ready!");
                            Dialogue.ReadLine();
                        }
                        else if (pt3 == "2")
                        {
                            await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                            // From spot 4 at (12, 3), one retry puts the player at (11, 3); each
                            // further retry moves one more row up.
                            int temprow = PlayerRow - 1;
                            int tempcol = PlayerColumn;
                            PlayerRow = temprow;
                            PlayerColumn = tempcol;
                            Thread.Sleep(1000);
                            // Awaited, so the outer call finishes only when a nested attempt
                            // passes.
                            await Boss2();
                        }
                        else if (pt3 == "1")
                        {
                            await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                            int temprow = PlayerRow - 1;
                            int tempcol = PlayerColumn;
                            PlayerRow = temprow;
                            PlayerColumn = tempcol;
                            Thread.Sleep(1000);
                            await Boss2();
                        }
                        else if (pt3 == "4")
                        {
                            await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                            int temprow = PlayerRow - 1;
                            int tempcol = PlayerColumn;
                            PlayerRow = temprow;
                            PlayerColumn = tempcol;
                            Thread.Sleep(1000);
                            await Boss2();
                        }
                        else if (pt3 == "5")
                        {
                            await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                            int temprow = PlayerRow - 1;
                            int tempcol = PlayerColumn;
                            PlayerRow = temprow;
                            PlayerColumn = tempcol;
                            Thread.Sleep(1000);
                            await Boss2();
                        }
                        else
                        {
                            await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                            int temprow = PlayerRow - 1;
                            int tempcol = PlayerColumn;
                            PlayerRow = temprow;
                            PlayerColumn = tempcol;
                            Thread.Sleep(1000);
                            await Boss2();
                        }
                    }
                    else if (pt2 == "2")
                    {
                        // A wrong answer to the third question sends the player back to the first
                        // question, not to this one.
                        await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                        int temprow = PlayerRow - 1;
                        int tempcol = PlayerColumn;
                        PlayerRow = temprow;
                        PlayerColumn = tempcol;
                        Thread.Sleep(1000);
                        await Boss2();
                    }
                    else if (pt2 == "3")
                    {
                        await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                        int temprow = PlayerRow - 1;
                        int tempcol = PlayerColumn;
                        PlayerRow = temprow;
                        PlayerColumn = tempcol;
                        Thread.Sleep(1000);
                        await Boss2();
                    }
                    else
                    {
                        await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                        int temprow = PlayerRow - 1;
                        int tempcol = PlayerColumn;
                        PlayerRow = temprow;
                        PlayerColumn = tempcol;
                        Thread.Sleep(1000);
                        await Boss2();
                    }
                }
                else if (pt1 == "2")
                {
                    await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                    int temprow = PlayerRow - 1;
                    int tempcol = PlayerColumn;
                    PlayerRow = temprow;
                    PlayerColumn = tempcol;
                    Thread.Sleep(1000);
                    await Boss2();
                }

                else if (pt1 == "1")
                {
                    await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                    int temprow = PlayerRow - 1;
                    int tempcol = PlayerColumn;
                    PlayerRow = temprow;
                    PlayerColumn = tempcol;
                    Thread.Sleep(1000);
                    await Boss2();
                }

                else if (pt1 == "4")
                {
                    await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                    int temprow = PlayerRow - 1;
                    int tempcol = PlayerColumn;
                    PlayerRow = temprow;
                    PlayerColumn = tempcol;
                    Thread.Sleep(1000);
                    await Boss2();
                }
                else
                {
                    // Unlisted input on the second question gets the invalid message but the same
                    // shift and restart.
                    await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                    int temprow = PlayerRow - 1;
                    int tempcol = PlayerColumn;
                    PlayerRow = temprow;
                    PlayerColumn = tempcol;
                    Thread.Sleep(1000);
                    await Boss2();
                }
            }
            else if (key1 == "2")
            {
                await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                int temprow = PlayerRow - 1;
                int tempcol = PlayerColumn;
                PlayerRow = temprow;
                PlayerColumn = tempcol;
                Thread.Sleep(1000);
                await Boss2();
            }
            else
            {
                // Covers blank or unlisted first answers, with the same one-row shift as a wrong
                // answer.
                await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                int temprow = PlayerRow - 1;
                int tempcol = PlayerColumn;
                PlayerRow = temprow;
                PlayerColumn = tempcol;
                Thread.Sleep(1000);
                await Boss2();
            }
        }
        /// <summary>
        /// Answer 1 hands out key_three; 2 steps the player right from (1, 1) to (1, 2). Invalid
        /// input asks again in a nested call without moving.
        /// </summary>
        private async Task Spot5()
        {
            Dialogue.Clear();
            Dialogue.WriteLine("Hi again! You've made it to spot #5, and you now need to get the key to activate B-cells: the }{ gate");
            Dialogue.WriteLine("Are you ready to receive it? Type 1 for yes, 2 for no.");
            string key1 = await Dialogue.ReadLine();
            if (key1 == "1")
            {
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("Ok, here you go!", 10);
                await loading();
                // key_three opens spot 6; the } gate still needs the recipe from there as well.
                key_three = true;
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("You're holding the key to }{ gate, head to #6 next to grab the antibody recipe!", 10);
                Thread.Sleep(1000);
            }
            else if (key1 == "2")
            {
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("Ok, bye!", 10);
                // Unlike the other spots this shifts a column, since the cell below spot 5 at (2,
                // 1) is wall.
                PlayerColumn += 1;
                Thread.Sleep(1000);
            }
            else
            {
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                Thread.Sleep(1000);
                await Spot5();
            }
        }
        /// <summary>
        /// Answer 1 hands out key_four, the last flag needed for the } gate; 2 steps the player
        /// down from (12, 19) to (13, 19).
        /// </summary>
        private async Task Spot6()
        {
            Dialogue.Clear();
            Dialogue.WriteLine("Hi again! You've made it to spot #6, and you now need to get the antibody recipe to the B-cells before going to: the }{ gate");
            Dialogue.WriteLine("Are you ready to receive it? Type 1 for yes, 2 for no.");
            string key1 = await Dialogue.ReadLine();
            if (key1 == "1")
            {
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("Ok, here you go!", 10);
                await loading();
                // With key_four set, entering the } gate now runs ActivateBCells.
                key_four = true;
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("You're holding the antibody recipe!", 10);
                Thread.Sleep(1000);
            }
            else if (key1 == "2")
            {
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("Ok, bye!", 10);
                // One row down from spot 6 is the floor at (13, 19).
                PlayerRow += 1;
                Thread.Sleep(1000);
            }
            else
            {
                Dialogue.Clear();
                await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                Thread.Sleep(1000);
                await Spot6();
            }
        }
        /// <summary>
        /// Ten questions in one nested chain; the accepted answers are 3, 1, 1, 2, 5, 2, 4, 2, 4,
        /// 1. A wrong or invalid answer anywhere moves the player one row down and restarts from
        /// the first question through an awaited recursive call. Passing all ten ends the run and
        /// resets the game.
        /// </summary>
        private async Task Boss3()
        {
            Dialogue.Clear();
            Dialogue.WriteLine("BOSS 3: MYCOBACTERIUM TUBERCULOSIS COLONY");
            Dialogue.WriteLine($"The mycobacterium tuberculosis have been decimating this part of the tissue for only 45 mins but it's a very dangerous bacteria!");
            Dialogue.WriteLine("Answer the following questions about the immune system correctly to defeat the mycobacterium tuberculosis with your retinue!");
            Dialogue.WriteLine($"Most oddly shaped white blood cell disorders are characterized by:");
            Dialogue.WriteLine($"1. Bacterial infections due to decreased numbers of neutrophils");
            Dialogue.WriteLine($"2. Bacterial infections due to increased numbers of neutrophils");
            Dialogue.WriteLine($"3. Bacterial infections due to neutrophil dysfunction");
            string key1 = await Dialogue.ReadLine();
            // First question; accepted answer 3.
            if (key1 == "3")
            {
                Dialogue.Clear();
                Dialogue.WriteLine($"Do macrophages specialize?");
                Dialogue.WriteLine($"1. Yes");
                Dialogue.WriteLine($"2. No");
                string pt2 = await Dialogue.ReadLine();
                // Second question; accepted answer 1.
                if (pt2 == "1")
                {
                    Dialogue.Clear();
                    Dialogue.WriteLine($"What are the two functions of the macrophages");
                    Dialogue.WriteLine($"1. Swallowing bacteria and chemically signalling to other cells to help fight the infection");
                    Dialogue.WriteLine($"2. Supporting bacteria and spreading the infection further");
                    Dialogue.WriteLine($"3. Shielding cells and chemically signalling the other cells to go to sleep");
                    Dialogue.WriteLine($"4. Securing cell DNA changes and chemically signalling the other cells to memorize this bacteria battle");
                    string pt3 = await Dialogue.ReadLine();
                    // Third question; accepted answer 1.
                    if (pt3 == "1")
                    {
                        Dialogue.Clear();
                        Dialogue.WriteLine($"How do macrophages move throughout the body?");
                        Dialogue.WriteLine($"1. By the bloodstream");
                        Dialogue.WriteLine($"2. By the lymphatic system");
                        Dialogue.WriteLine($"3. None of the above, it doesn't move at all");
                        string pt4 = await Dialogue.ReadLine();
                        // Fourth question; accepted answer 2.
                        if (pt4 == "2")
                        {
                            Dialogue.Clear();
                            Dialogue.WriteLine($"In what organs are high numbers of macrophages found?");
                            Dialogue.WriteLine($"1. Liver");
                            Dialogue.WriteLine($"2. Spleen");
                            Dialogue.WriteLine($"3. Lungs");
                            Dialogue.WriteLine($"4. Lymph nodes");
                            Dialogue.WriteLine($"5. All of the above");
                            string pt5 = await Dialogue.ReadLine();
                            // Fifth question; accepted answer 5, the all-of-the-above choice.
                            if (pt5 == "5")
                            {
                                Dialogue.Clear();
                                Dialogue.WriteLine($"True or false? T-cells and B-cells originate from different sources.");
                                Dialogue.WriteLine("1. True");
                                Dialogue.WriteLine("2. False");
                                string pt6 = await Dialogue.ReadLine();
                                // Sixth question; accepted answer 2.
                                if (pt6 == "2")
                                {
                                    Dialogue.Clear();
                                    Dialogue.WriteLine($"On what scale do marcophages live?");
                                    Dialogue.WriteLine($"1. Days");
                                    Dialogue.WriteLine($"2. Weeks");
                                    Dialogue.WriteLine($"3. Months");
                                    Dialogue.WriteLine($"4. Years");
                                    string pt7 = await Dialogue.ReadLine();
                                    // Seventh question; accepted answer 4.
                                    if (pt7 == "4")
                                    {
                                        Dialogue.Clear();
                                        Dialogue.WriteLine($"How does B-cell deactivation work?");
                                        Dialogue.WriteLine($"1. Doesn't get deactivated and will continue job forever");
                                        Dialogue.WriteLine($"2. Using an antibody and B-cell receptor, activating a signal transduction pathway");
                                        Dialogue.WriteLine($"3. Using an antigen and B-cell receptor, activating a signal transduction pathway");
                                        string pt8 = await Dialogue.ReadLine();
                                        // Eighth question; accepted answer 2.
                                        if (pt8 == "2")
                                        {
                                            Dialogue.Clear();
                                            Dialogue.WriteLine($"B-cells differentiate into what three cells?");
                                            Dialogue.WriteLine($"1. Short-lived plasma cells");
                                            Dialogue.WriteLine($"2. Long-lived plasma cells");
                                            Dialogue.WriteLine($"3. Memory cells");
                                            Dialogue.WriteLine($"4. All of the above");
                                            string pt9 = await Dialogue.ReadLine();
                                            // Ninth question; accepted answer 4.
                                            if (pt9 == "4")
                                            {
                                                Dialogue.Clear();
                                                Dialogue.WriteLine($"What are macrophages catogorized as in terms of where they live?");
                                                Dialogue.WriteLine($"1. 'Omni-tissue' residents -> mostly stay in tissue");
                                                Dialogue.WriteLine($"2. 'Border tissue' visitors -> border between environment and inside body");
                                                string pt10 = await Dialogue.ReadLine();
                                                // Tenth and last question; the only branch that
                                                // finishes the run.
                                                if (pt10 == "1")
                                                {
                                                    Dialogue.Clear();
                                                    Dialogue.WriteLine($"Congrats! You made it through the final challenge!");
                                                    // Swaps the background loop for the ending track at
                                                    // volume 0.1.
                                                    Audio.StopMusic("music/background_music.mp3"); // stop playing background music
                                                    Audio.Volume = 0.1; // volume of audio player
                                                    Audio.LoopMusic("music/ending.wav"); // start playing ending music
                                                    // Holds the thread two seconds before waiting for
                                                    // the player's next line.
                                                    Thread.Sleep(2000);
                                                    // The game waits here for one more line of input
                                                    // before resetting.
                                                    await Dialogue.ReadLine();
                                                    // Resets position to (9, 11), clears every flag and
                                                    // closes the gates; once the nested calls unwind,
                                                    // OnKeyPressed redraws the window at the start cell.
                                                    InitializeGame();
                                                }
                                                else if (pt10 == "2")
                                                {
                                                    await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                                                    // From spot 7 at (5, 5), one retry puts the player
                                                    // on the floor at (6, 5); each further retry moves
                                                    // one more row down.
                                                    int temprow = PlayerRow + 1;
                                                    int tempcol = PlayerColumn;
                                                    PlayerRow = temprow;
                                                    PlayerColumn = tempcol;
                                                    Thread.Sleep(1000);
                                                    // The nesting can grow as deep as the number of
                                                    // wrong answers, and each level returns only after
                                                    // the attempt inside it.
                                                    await Boss3();
                                                }
                                                else
                                                {
                                                    await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                                                    int temprow = PlayerRow + 1;
                                                    int tempcol = PlayerColumn;
                                                    PlayerRow = temprow;
                                                    PlayerColumn = tempcol;
                                                    Thread.Sleep(1000);
                                                    await Boss3();
                                                }
                                            }
                                            else if (pt9 == "2")
                                            {
                                                await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                                                int temprow = PlayerRow + 1;
                                                int tempcol = PlayerColumn;
                                                PlayerRow = temprow;
                                                PlayerColumn = tempcol;
                                                Thread.Sleep(1000);
                                                await Boss3();
                                            }
                                            else if (pt9 == "3")
                                            {
                                                await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                                                int temprow = PlayerRow + 1;
                                                int tempcol = PlayerColumn;
                                                PlayerRow = temprow;
                                                PlayerColumn = tempcol;
                                                Thread.Sleep(1000);
                                                await Boss3();
                                            }
                                            else if (pt9 == "1")
                                            {
                                                await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                                                int temprow = PlayerRow + 1;
                                                int tempcol = PlayerColumn;
                                                PlayerRow = temprow;
                                                PlayerColumn = tempcol;
                                                Thread.Sleep(1000);
                                                await Boss3();
                                            }
                                            else
                                            {
                                                await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                                                int temprow = PlayerRow + 1;
                                                int tempcol = PlayerColumn;
                                                PlayerRow = temprow;
                                                PlayerColumn = tempcol;
                                                Thread.Sleep(1000);
                                                await Boss3();
                                            }
                                        }
                                        else if (pt8 == "1")
                                        {
                                            await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                                            int temprow = PlayerRow + 1;
                                            int tempcol = PlayerColumn;
                                            PlayerRow = temprow;
                                            PlayerColumn = tempcol;
                                            Thread.Sleep(1000);
                                            await Boss3();
                                        }
                                        else if (pt8 == "3")
                                        {
                                            await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                                            int temprow = PlayerRow + 1;
                                            int tempcol = PlayerColumn;
                                            PlayerRow = temprow;
                                            PlayerColumn = tempcol;
                                            Thread.Sleep(1000);
                                            await Boss3();
                                        }
                                        else
                                        {
                                            await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                                            int temprow = PlayerRow + 1;
                                            int tempcol = PlayerColumn;
                                            PlayerRow = temprow;
                                            PlayerColumn = tempcol;
                                            Thread.Sleep(1000);
                                            await Boss3();
                                        }
                                    }
                                    else if (pt7 == "2")
                                    {
                                        await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                                        int temprow = PlayerRow + 1;
                                        int tempcol = PlayerColumn;
                                        PlayerRow = temprow;
                                        PlayerColumn = tempcol;
                                        Thread.Sleep(1000);
                                        await Boss3();
                                    }
                                    else if (pt7 == "3")
                                    {
                                        await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                                        int temprow = PlayerRow + 1;
                                        int tempcol = PlayerColumn;
                                        PlayerRow = temprow;
                                        PlayerColumn = tempcol;
                                        Thread.Sleep(1000);
                                        await Boss3();
                                    }
                                    else if (pt7 == "1")
                                    {
                                        await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                                        int temprow = PlayerRow + 1;
                                        int tempcol = PlayerColumn;
                                        PlayerRow = temprow;
                                        PlayerColumn = tempcol;
                                        Thread.Sleep(1000);
                                        await Boss3();
                                    }
                                    else
                                    {
                                        await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                                        int temprow = PlayerRow + 1;
                                        int tempcol = PlayerColumn;
                                        PlayerRow = temprow;
                                        PlayerColumn = tempcol;
                                        Thread.Sleep(1000);
                                        await Boss3();
                                    }
                                }
                                else if (pt6 == "1")
                                {
                                    await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                                    int temprow = PlayerRow + 1;
                                    int tempcol = PlayerColumn;
                                    PlayerRow = temprow;
                                    PlayerColumn = tempcol;
                                    Thread.Sleep(1000);
                                    await Boss3();
                                }
                                else
                                {
                                    await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                                    int temprow = PlayerRow + 1;
                                    int tempcol = PlayerColumn;
                                    PlayerRow = temprow;
                                    PlayerColumn = tempcol;
                                    Thread.Sleep(1000);
                                    await Boss3();
                                }
                            }
                            else if (pt5 == "2")
                            {
                                await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                                int temprow = PlayerRow + 1;
                                int tempcol = PlayerColumn;
                                PlayerRow = temprow;
                                PlayerColumn = tempcol;
                                Thread.Sleep(1000);
                                await Boss3();
                            }
                            else if (pt5 == "3")
                            {
                                await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                                int temprow = PlayerRow + 1;
                                int tempcol = PlayerColumn;
                                PlayerRow = temprow;
                                PlayerColumn = tempcol;
                                Thread.Sleep(1000);
                                await Boss3();
                            }
                            else if (pt5 == "4")
                            {
                                await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                                int temprow = PlayerRow + 1;
                                int tempcol = PlayerColumn;
                                PlayerRow = temprow;
                                PlayerColumn = tempcol;
                                Thread.Sleep(1000);
                                await Boss3();
                            }
                            else if (pt5 == "1")
                            {
                                await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                                int temprow = PlayerRow + 1;
                                int tempcol = PlayerColumn;
                                PlayerRow = temprow;
                                PlayerColumn = tempcol;
                                Thread.Sleep(1000);
                                await Boss3();
                            }
                            else
                            {
                                await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                                int temprow = PlayerRow + 1;
                                int tempcol = PlayerColumn;
                                PlayerRow = temprow;
                                PlayerColumn = tempcol;
                                Thread.Sleep(1000);
                                await Boss3();
                            }
                        }
                        else if (pt4 == "1")
                        {
                            await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                            int temprow = PlayerRow + 1;
                            int tempcol = PlayerColumn;
                            PlayerRow = temprow;
                            PlayerColumn = tempcol;
                            Thread.Sleep(1000);
                            await Boss3();
                        }
                        else if (pt4 == "3")
                        {
                            await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                            int temprow = PlayerRow + 1;
                            int tempcol = PlayerColumn;
                            PlayerRow = temprow;
                            PlayerColumn = tempcol;
                            Thread.Sleep(1000);
                            await Boss3();
                        }
                        else
                        {
                            await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                            int temprow = PlayerRow + 1;
                            int tempcol = PlayerColumn;
                            PlayerRow = temprow;
                            PlayerColumn = tempcol;
                            Thread.Sleep(1000);
                            await Boss3();
                        }
                    }
                    else if (pt3 == "2")
                    {
                        await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                        int temprow = PlayerRow + 1;
                        int tempcol = PlayerColumn;
                        PlayerRow = temprow;
                        PlayerColumn = tempcol;
                        Thread.Sleep(1000);
                        await Boss3();
                    }
                    else if (pt3 == "3")
                    {
                        await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                        int temprow = PlayerRow + 1;
                        int tempcol = PlayerColumn;
                        PlayerRow = temprow;
                        PlayerColumn = tempcol;
                        Thread.Sleep(1000);
                        await Boss3();
                    }
                    else if (pt3 == "4")
                    {
                        await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                        int temprow = PlayerRow + 1;
                        int tempcol = PlayerColumn;
                        PlayerRow = temprow;
                        PlayerColumn = tempcol;
                        Thread.Sleep(1000);
                        await Boss3();
                    }
                    else
                    {
                        await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                        int temprow = PlayerRow + 1;
                        int tempcol = PlayerColumn;
                        PlayerRow = temprow;
                        PlayerColumn = tempcol;
                        Thread.Sleep(1000);
                        await Boss3();
                    }
                }
                else if (pt2 == "2")
                {
                    // A wrong answer to the second question restarts from the first, with the same
                    // one-row shift.
                    await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                    int temprow = PlayerRow + 1;
                    int tempcol = PlayerColumn;
                    PlayerRow = temprow;
                    PlayerColumn = tempcol;
                    Thread.Sleep(1000);
                    await Boss3();
                }
                else
                {
                    await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                    int temprow = PlayerRow + 1;
                    int tempcol = PlayerColumn;
                    PlayerRow = temprow;
                    PlayerColumn = tempcol;
                    Thread.Sleep(1000);
                    await Boss3();
                }
            }
            else if (key1 == "2")
            {
                await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                int temprow = PlayerRow + 1;
                int tempcol = PlayerColumn;
                PlayerRow = temprow;
                PlayerColumn = tempcol;
                Thread.Sleep(1000);
                await Boss3();
            }
            else if (key1 == "1")
            {
                await Dialogue.WriteLineAsync("Incorrect, try again!", 20);
                int temprow = PlayerRow + 1;
                int tempcol = PlayerColumn;
                PlayerRow = temprow;
                PlayerColumn = tempcol;
                Thread.Sleep(1000);
                await Boss3();
            }

            else
            {
                // Blank or unlisted first answers take the same shift and restart as a wrong one.
                await Dialogue.WriteLineAsync("Invalid, try again!", 20);
                int temprow = PlayerRow + 1;
                int tempcol = PlayerColumn;
                PlayerRow = temprow;
                PlayerColumn = tempcol;
                Thread.Sleep(1000);
                await Boss3();
            }
        }
        /// <summary>
        /// Sets activate1, which opens spot 2, and swaps the &gt; entry for the opened-gate image,
        /// which shows on the redraw after this key press. The player stays on the gate cell, and
        /// because the gate checks only key_one, entering it again repeats this method.
        /// </summary>
        private async Task ActivateMacrophages()
        {
            Dialogue.Clear();
            activate1 = true;
            Dialogue.WriteLine("Hi again! You've officially activated macrophages for the good of the host!\nYour next mission is to find the spot marked by 2, good luck!\nPress enter whenever you're ready!");
            // Changes only the lookup entry; the maze character stays the same, and
            // InitializeTiles puts the closed image back on reset.
            Tile['>'] = "tiles/kenny_dungeon/_gate_a.png";
            Dialogue.ReadLine();
        }
        /// <summary>
        /// Sets activate2, which opens spot 4, and swaps the ] entry to the opened image; entering
        /// again repeats it, since the gate checks only key_two.
        /// </summary>
        private async Task ActivateNeutrophils()
        {
            Dialogue.Clear();
            activate2 = true;
            Dialogue.WriteLine("Hi again! You've officially activated neutrophils for the good of the host!\nYour next mission is to find the spot marked by 4, good luck!\nPress enter whenever you're ready!");
            Tile[']'] = "tiles/kenny_dungeon/][_gate_a.png";
            Dialogue.ReadLine();
        }
        /// <summary>
        /// Sets activate3, which opens the final quiz at spot 7, and swaps the } entry to the
        /// opened image; entering again repeats it, since the gate checks only key_four.
        /// </summary>
        private async Task ActivateBCells()
        {
            Dialogue.Clear();
            activate3 = true;
            Dialogue.WriteLine("Hi again! You've officially activated B-cells for the good of the host!\nYour next mission is to find the spot marked by 7, good luck!\nPress enter whenever you're ready!");
            Tile['}'] = "tiles/kenny_dungeon/}{_gate_a.png";
            Dialogue.ReadLine();
        }
        /// <summary>
        /// Shared by the three key-giving spots: holds the thread for one second, clears the
        /// dialogue, then writes the loading message before the caller sets its flag.
        /// </summary>
        private async Task loading()
        {
            Thread.Sleep(1000);
            Dialogue.Clear();
            await Dialogue.WriteLineAsync("Loading...", 100);
        }
    }
}
