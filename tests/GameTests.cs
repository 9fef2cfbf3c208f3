/*
 * Tests the game client against two copies of the stub server that run in-process on background
 * threads: one uses the default landing speed limit and the other a limit of 2. The static
 * constructor starts both and waits until they answer before any test runs. The tests cover the
 * autopilot's printed verdict, whether the solver keeps to the speed limit it is given, how
 * network and HTTP 400 errors turn into a result message, invariant-culture thruster values, and
 * parsing of the response text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

namespace PristaniNaMesici.Tests {
    // One class, so xunit runs these one at a time: the autopilot test swaps the shared Console.
    public class GameTests {
        private const string Address = "localhost:8101", StrictAddress = "localhost:8102";

        static GameTests() {
            Serve("8101");
            // The second server gets a limit of 2, so a landing counts only if the vertical speed
            // at touchdown is at least -2.
            Serve("8102", "2");
        }

        private static void Serve(params string[] args) {
            new Thread(() => GameServer.Program.Main(args)) { IsBackground = true }.Start();
            // Polls until a round starts with no GameResult, which means the listener answered
            // with a state. Until then, a failed request comes back as a result message.
            while (new Game("localhost:" + args[0]).Start().GameResult != null)
                Thread.Sleep(50);
        }

        [Fact]
        public void AutopilotLandsAndPrintsResult() {
            TextWriter stdout = Console.Out, output = new StringWriter();
            var stdin = Console.In;
            Console.SetOut(output);
            // With empty input, any read sees end of input at once.
            Console.SetIn(new StringReader(""));
            try {
                Program.Main(new[] { Address });
            } finally {
                Console.SetOut(stdout);
                Console.SetIn(stdin);
            }
            Assert.Equal("Zdar!", output.ToString().Trim());
        }

        [Fact]
        public void SolverKeepsBelowTheSpeedLimitItIsGiven() {
            Assert.Equal("Zdar!", new GameSolver(new Game(StrictAddress), 2).Solve());
            // The strict server rejects a solver that aims for the looser limit of 5.
            Assert.Equal("Krach!", new GameSolver(new Game(StrictAddress), 5).Solve());
        }

        [Fact]
        public void NetworkErrorEndsTheRoundWithItsMessage() {
            // Nothing listens on 8109, so the result is the error text rather than either verdict.
            var result = new GameSolver(new Game("localhost:8109"), 5).Solve();
            Assert.NotNull(result);
            Assert.DoesNotContain(result, new[] { "Zdar!", "Krach!" });

            // The stub does not know this id and answers with status 400.
            var game = new Game(Address) { Id = 999999 };
            Assert.Contains("400", game.CheckFast().GameResult);
        }

        [Fact]
        public void CheckSendsThrusterValuesInInvariantCulture() {
            var culture = CultureInfo.CurrentCulture;
            // This culture writes 0.5 as "0,5", which the stub's invariant parse would reject.
            CultureInfo.CurrentCulture = new CultureInfo("cs-CZ");
            try {
                var game = new Game(Address);
                game.Start();
                game.SetMotors(0.5, 0, 1);
                var res = game.Check();
                Assert.Null(res.GameResult);
                // Worked value: the left thruster is 0.5 and the right is 0, so VX = (0 - 0.5) ×
                // 0.05 = -0.025.
                Assert.Equal(-0.025, res.VX, 1e-9);
            } finally {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ResponseReadsStateOrFinalMessage() {
            // The lines hold the id, position, velocity, fuel and the two pad edges, in the stub's
            // State layout.
            var res = new Response("7\n1.5 90\n-0.25 -3\n480.5\n-40 20");
            Assert.Equal((7, 1.5, 90.0, -0.25, -3.0, 480.5, -40.0, 20.0),
                (res.ID, res.X, res.Y, res.VX, res.VY, res.P, res.L, res.R));
            Assert.Null(res.GameResult);
            Assert.Equal("Zdar!", new Response("Zdar!").GameResult);
            Assert.Equal("Krach!", new Response("Krach!").GameResult);
        }
    }
}
