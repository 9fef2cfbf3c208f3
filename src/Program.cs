/*
 * Runs one solver against the server address from args[0], or localhost:8000, with the speed from
 * args[1], or 5, and prints the result.
 */
using System;
using System.Globalization;

namespace PristaniNaMesici {
    public class Program {
        public static void Main(string[] args) {
            var address = "localhost:8000";
            double speed = 5;
            //automat
            if (args.Length != 0) {
                address = args[0];
                if (args.Length > 1)
                    double.TryParse(args[1], NumberStyles.Any, CultureInfo.InvariantCulture, out speed);
            }

            var game = new Game(address);
            var solver = new GameSolver(game, speed);
            Console.WriteLine(solver.Solve());
            Console.ReadLine();
        }
    }
}
