/*
 * Drives the game in a polling loop until a Response carries a GameResult. Each pass sets motor
 * flags on the shared Game from the latest state and sends them with CheckFast. The flags stay on
 * Game between passes, so a branch that changes nothing keeps the previous setting.
 */
using System.Timers;

namespace PristaniNaMesici {
    public class GameSolver {
        public Game game;
        private readonly double maxSpeed;
        private readonly double minusMaxSpeed;
        private int precision = 1;

        private Timer timer;

        public GameSolver(Game game, double maxSpeed) {
            this.game = game;
            if (maxSpeed != 0) precision = 3;
            if (maxSpeed > 5 || maxSpeed == 0)
                maxSpeed = 5;

            // A maxSpeed of 5 gives precision 3 and limits of 4.7 and -4.7. A maxSpeed of 0, as
            // from a failed parse, gives precision 1, a clamped 5 and a floor of -4.9.
            this.maxSpeed = maxSpeed - 0.1 * precision;
            minusMaxSpeed = -1 * maxSpeed + 0.1 * precision;
        }

        public string Solve() {
            var res = game.Start();
            while (res.GameResult == null) {
                // U switches on below the floor and off above the floor plus 0.1*precision, which
                // is -4.4 at precision 3, and it keeps its state in between.
                if (res.VY < minusMaxSpeed)
                    game.U = 1;
                else if (res.VY > minusMaxSpeed + 0.1 * precision)
                    game.U = 0;

                if (res.X - 10 < res.L || res.X + 10 > res.R) {
                    if (res.X - 10 < res.L)
                        RightMotorOn();
                    else if (res.X + 10 > res.R)
                        LeftMotorOn();
                } else {
                    if (res.VX > 0.3)
                        LeftMotorOn();
                    else if (res.VX < -0.3 * precision)
                        RightMotorOn();
                }
                res = game.CheckFast();
            }

            return res.GameResult;
        }

        private void LeftMotorOn() {
            game.L = 1;
            game.R = 0;
        }

        private void RightMotorOn() {
            game.R = 1;
            game.L = 0;
        }
    }
}
