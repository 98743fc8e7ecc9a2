using _2D_BlazorGame.Components;
using _2D_BlazorGame.Components.Pages;
using Bunit;
using Microsoft.AspNetCore.Components.Web;
using Xunit;

namespace _2D_BlazorGame.Tests
{
    // the page as a player uses it: keys pressed on it, the view, the dialogue and the music asked of the browser
    public class HomeTests : BunitContext
    {
        // the views around (9, 11), where the player starts, and around (9, 12)
        private const string StartView = "Wall Wall Wall Wall PlayerSymbol Background Wall Wall Wall";
        private const string ViewRightOfStart = "Wall Wall Wall Background PlayerSymbol Background Wall Wall Background";

        // from the start onto 7
        private const string StartToSpot7 = "RRDDDRRUUUUULLLLLLLLDLLUUU";

        // the full route to the win, each leg from where the last one ended; E presses Enter at a gate passed through
        private const string ToSpot1 = "RRDDDRRUUUUULLLLLLLLDLLLLDLLUUUUUU";
        private const string ToGate1 = "DDDDDDRRURRDDDDDDRD";
        private const string ToSpot2 = "ULUUUUUURRDDDDRRDDRRRRRRRRUUUUUUUUULLLLUURRRRRR";
        private const string ToSpot3 = "LLLLLLDDRRRRDDDDDDDDDLLLLLLLLUUUU";
        private const string ToGate2 = "DDDDRRRRRRRRUUUURRUR";
        private const string ToSpot4 = "LDLLDDDDLLLLLLLLUULLUUUULLLLDDDD";
        private const string ToSpot5 = "UUUURRRRDDDDRRDDRRRRRRRRUUUUUUUUULLLLUULLLLLUULLLLLLL";
        private const string ToSpot6 = "RRRRRRRDDRRRRRDDRRRRRRDDDDRERDDDDDDDDDLLLLLLUURRRRUUUU";
        private const string ToGate3 = "DDDDLLLLDDRRRRRRUUUUUUR";
        private const string ToSpot7 = "LUUULELDLLDDDDLLLLLLLLUULLUUUULLUUU";
        private const string Spot7ToGate3 = "DDRRDDDDRRDDRRRRRRRRUUUURRURERDDDR"; // from below 7, back the way ToSpot7 came

        /// <summary>
        /// Dialogue lines appear char by char, so the checks poll this long instead of looking
        /// once.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a fresh game.
        /// </summary>
        private readonly IRenderedComponent<Home> page;

        public HomeTests()
        {
            // Calls with no set-up reply get a default result instead of throwing, and they still
            // land in Invocations, which Played reads.
            JSInterop.Mode = JSRuntimeMode.Loose; // records the audio calls
            page = Render<Home>();
        }

        [Fact]
        public void StartDrawsTheViewShowsTheIntroAndLoopsTheMusic()
        {
            Shows(StartView);
            See("The immune system quiz maze!");
            See("Your mission is to first find spot #1. It'll tell you everything else.");
            Played("audioPlayer.loop", "music/background_music.mp3", 0.05);
            JSInterop.VerifyFocusAsyncInvoke(); // keys reach the page without a click
        }

        [Fact]
        public void ArrowsMoveThePlayerAndWallsStopIt()
        {
            Walk("R");
            Shows(ViewRightOfStart);
            Walk("U");
            See("Ouch!");
            Shows(ViewRightOfStart);
        }

        [Fact]
        public void TheKeyAfterTenBumpsRestartsTheGame()
        {
            Walk("R");
            for (int bump = 1; bump <= 10; bump++)
            {
                Walk("U");
                // Each bump adds one more whole Ouch! line, so after bump n the dialogue holds n
                // of them in a row.
                See(string.Join("\n", Enumerable.Repeat("Ouch!", bump)));
            }
            // The tenth bump only adds an Ouch!; the restart comes with the next key, whichever it
            // is.
            Walk("R");
            See("Oops, you hurt too many other cells.");
            See("The immune system quiz maze!");
            Shows(StartView);
        }

        [Fact]
        public void APlaceNotUnlockedPutsThePlayerBack()
        {
            Walk(StartToSpot7);
            See("Visit 1 first!");
            Shows("Wall 7 Wall Wall PlayerSymbol Wall Wall Background Wall");
        }

        [Fact]
        public void AKeySpotLetsThePlayerGoAndAsksAgainAfterAnInvalidAnswer()
        {
            Walk(ToSpot1);
            Press("x");
            // Without this, the answer sent would be x2 instead of 2.
            Press("Backspace"); // takes the x back
            Answer("2");
            See("Ok, bye!");
            // Answering 2 lets the player go and steps them one tile down.
            Shows("Wall 1 Wall Wall PlayerSymbol Wall Wall Background Wall"); // stepped off, below 1
            Walk("U");
            Answer("x");
            See("Invalid, try again!");
            See("Would you like to receive the key? Type 1 for yes, 2 for no.");
            Answer("2");
            See("Ok, bye!");
            // Each refusal steps the player one tile further down.
            Shows("Wall Background Wall Wall PlayerSymbol Wall Wall Background Wall"); // stepped off again, two below 1
        }

        [Fact]
        public void AWrongQuizAnswerStepsThePlayerBackAndAsksAgain()
        {
            TakeKey(ToSpot1, "You're holding the key to >< gate!");
            PassGate(ToGate1, "macrophages");
            Walk(ToSpot2);
            Answer("2");
            Answer("2");
            See("Incorrect, try again!");
            See("Which of these actions do macrophages do?");
            // A wrong answer steps the player one tile left.
            Shows("Wall Wall Wall Background PlayerSymbol 2 Wall Wall Wall"); // stepped back, left of 2
            Answer("4");
            See("Invalid, try again!");
            // No walking here, because the quiz is still asking after the invalid answer.
            WinQuiz(string.Empty, "Congrats! The host survived!", "2", "1", "3");
            // The final step, after the quiz is won, is the second step left.
            Shows("Wall Wall Wall Background PlayerSymbol Background Wall Wall Wall"); // stepped back twice, two left of 2
        }

        [Fact]
        public void TheFullRouteWinsTheGame()
        {
            TakeKey(ToSpot1, "You're holding the key to >< gate!");
            // Taking the first key swaps the background loop for the ending track.
            Played("audioPlayer.stop", "music/background_music.mp3");
            Played("audioPlayer.loop", "music/ending.wav", 0.25);
            PassGate(ToGate1, "macrophages");
            Walk("U");
            Shows("Background Wall Wall Background PlayerSymbol Wall Wall _gate_a Wall"); // the open gate below the player
            // The first move of ToSpot2 is the U just walked, so it is dropped here.
            WinQuiz(ToSpot2[1..], "Congrats! The host survived!", "2", "1", "3");
            TakeKey(ToSpot3, "You're holding the key to ][ gate!");
            PassGate(ToGate2, "neutrophils");
            WinQuiz(ToSpot4, "Congrats! The host survived streptococcus agalactiae colony!", "1", "3", "1", "3");
            TakeKey(ToSpot5, "You're holding the key to }{ gate, head to #6 next to grab the antibody recipe!");
            TakeKey(ToSpot6, "You're holding the antibody recipe!");
            // ToGate3 ends with an R and ToSpot7 starts with an L; both are dropped so the two
            // legs join without that step and its way back.
            Walk(ToGate3[..^1] + ToSpot7[1..]); // past the closed }{ gate, onto 7
            See("Visit }{ first!");
            PassGate(Spot7ToGate3, "B-cells");
            Walk(ToSpot7);
            foreach (string answer in new[] { "3", "1", "1", "2", "5", "2", "4", "2", "4" })
            {
                Answer(answer);
            }
            Answer("1");
            See("Congrats! You made it through the final challenge!");
            // The win plays the ending track again at a lower volume than at the first key.
            Played("audioPlayer.loop", "music/ending.wav", 0.1);
            Walk("E"); // the restart waits for Enter
            See("The immune system quiz maze!");
            Shows(StartView);
            Walk("R");
            Shows(ViewRightOfStart);
            // The R was already walked above, so the first move of the route is dropped.
            Walk(StartToSpot7[1..]);
            // If the restart had kept the progress, this spot would open instead.
            See("Visit 1 first!"); // the restart took the keys, medals and open gates
        }

        // the page asked the browser's audio player for this call
        private void Played(string call, params object?[] arguments) => Assert.Contains(JSInterop.Invocations, invocation => invocation.Identifier == call && invocation.Arguments.SequenceEqual(arguments));

        // waits for the view: the file names of the tiles drawn, row by row
        private void Shows(string view) => page.WaitForAssertion(() => Assert.Equal(view, string.Join(' ', page.FindAll("img").Select(img => Path.GetFileNameWithoutExtension(img.GetAttribute("src"))))), Wait);

        // waits for whole lines in the dialogue: a line written char by char is whole once the game has gone past it
        private void See(string lines) => page.WaitForAssertion(() => Assert.Contains(lines + "\n", page.FindComponent<Dialogue>().Find("div").TextContent), Wait);

        // a key reaches the page once the game has handled the keys before it, as in the browser
        private void Press(string key) => page.Find("div[tabindex]").KeyDownAsync(new KeyboardEventArgs { Key = key }).GetAwaiter().GetResult();

        private void Walk(string moves)
        {
            foreach (char move in moves)
            {
                // Any letter other than U, D, L or R presses Enter, so the E in a route is Enter,
                // and so would be a typo.
                Press(move switch { 'U' => "ArrowUp", 'D' => "ArrowDown", 'L' => "ArrowLeft", 'R' => "ArrowRight", _ => "Enter" });
            }
        }

        private void Answer(string answer)
        {
            Press(answer);
            Press("Enter");
        }

        private void TakeKey(string route, string holding)
        {
            Walk(route);
            Answer("1");
            See("Loading...");
            See(holding);
        }

        private void PassGate(string route, string cells)
        {
            Walk(route);
            See($"Hi again! You've officially activated {cells} for the good of the host!");
            See("Press enter whenever you're ready!");
            Walk("E");
        }

        private void WinQuiz(string route, string won, params string[] answers)
        {
            Walk(route);
            foreach (string answer in answers)
            {
                Answer(answer);
            }
            See(won);
            Walk("E");
        }
    }
}
