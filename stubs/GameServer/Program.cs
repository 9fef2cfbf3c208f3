// Stand-in for the game's server, not the real one: plain deterministic physics, enough for the
// client in src/ to play a round against it on localhost.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;

namespace GameServer {
    public class Program {
        private const double Dt = 0.05;

        private class Round {
            public double X, Y = 100, VX, VY, P = 500, Left, Right;
        }

        public static void Main(string[] args) {
            var port = args.Length > 0 ? int.Parse(args[0]) : 8000;
            var limit = args.Length > 1 ? Parse(args[1]) : 5;
            var rounds = new Dictionary<int, Round>();
            var random = new Random();
            var lastId = 0;
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://localhost:{port}/");
            listener.Start();
            while (true) {
                var context = listener.GetContext();
                var query = context.Request.QueryString;
                string body;
                try {
                    if (context.Request.Url.AbsolutePath == "/start") {
                        var left = random.NextDouble() * 100 - 80;
                        rounds[++lastId] = new Round { Left = left, Right = left + 60 };
                        body = State(lastId, rounds[lastId]);
                    } else if (context.Request.Url.AbsolutePath == "/stav") {
                        var id = int.Parse(query["id"]);
                        if (!rounds.TryGetValue(id, out var r))
                            throw new ArgumentException($"unknown id {id}");
                        double doleva = Parse(query["doleva"]), doprava = Parse(query["doprava"]), nahoru = Parse(query["nahoru"]);
                        r.VX += (doprava - doleva) * Dt;
                        r.VY += (nahoru * 3.24 - 1.62) * Dt;
                        r.X += r.VX * Dt;
                        r.Y += r.VY * Dt;
                        r.P -= (doleva + doprava + nahoru) * Dt;
                        if (r.Y <= 0) {
                            rounds.Remove(id);
                            body = r.VY >= -limit && r.Left <= r.X && r.X <= r.Right ? "Zdar!" : "Krach!";
                        } else
                            body = State(id, r);
                    } else {
                        throw new ArgumentException("unknown path");
                    }
                } catch (Exception e) {
                    context.Response.StatusCode = 400;
                    body = e.Message;
                }
                context.Response.Close(Encoding.UTF8.GetBytes(body), false);
            }
        }

        private static double Parse(string value) {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static string State(int id, Round r) {
            return FormattableString.Invariant($"{id}\n{r.X} {r.Y}\n{r.VX} {r.VY}\n{r.P}\n{r.Left} {r.Right}");
        }
    }
}
